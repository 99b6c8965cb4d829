/*
 * Connects a quote-service interface to one shared market data adapter. The constructor reads the
 * key, secret and config path, then a background task loads the config, writes the credentials
 * into it, and starts and connects the adapter under a lock that all instances share. Adapter
 * callbacks then run in order: a successful session starts data initialisation on a new thread,
 * and once the data is ready the "MdSpi" quote base is fetched, its events are hooked, and
 * subscriptions queued before that point are replayed. Subscribe and cancel requests convert
 * exchange IDs, pass codes to the quote base, and keep a set that filters incoming snapshots
 * before they are converted and raised to listeners.
 */
namespace Prironor.Api.HQAPI.Impl
{
    using QUABERIX.Core;
    using Prironor.Log;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using Prironor.Api.HQAPI.Api;
    using Prironor.Api.HQAPI.Extend;
    using Prironor.Api.H5Link;
    using Prironor.Common.Extend;
    using Prironor.DataModel.Common;
    using Prironor.DataModel.Hq.Request;
    using Prironor.DataModel.Hq.Rsponse;
    using QUABERIX.Adapter.Quote;
    using QUABERIX.Common.Models;

    /// <summary>
    /// Each instance keeps its own subscription set and pending queue, but its handlers go on the
    /// static QuaberixContext.QuoteAdapter. Every instance therefore sees every published snapshot
    /// and drops the ones missing from its own set.
    /// </summary>
    public class QuoteApiQUABERIXImpl : QuoteApi
    {
        /// <summary>
        /// Static, so it serialises Init and Connect on the shared adapter across all instances,
        /// not just within one.
        /// </summary>
        private static readonly object adapterLocker = new object();
        private ServerConfig m_mthq;
        /// <summary>
        /// Stays null until the data-initialised callback fetches the "MdSpi" quote base. Both
        /// request methods check it to decide between sending codes and only queueing them.
        /// </summary>
        private IQuoteBase quoteAdapter;
        /// <summary>
        /// Used as a set: keys are "Mic.ProdCode" strings and the value is always 1.
        /// UMDS_OnPublished raises a snapshot only when its key is present.
        /// </summary>
        private ConcurrentDictionary<string, int> m_subscribedCode;
        /// <summary>
        /// Set to true once the data-initialised callback has fetched the quote base, even if that
        /// fetch returned null. After that, requests made while the quote base is null are neither
        /// sent nor queued.
        /// </summary>
        private bool m_IsDelayOK;
        /// <summary>
        /// Holds requests made before the quote base exists, keyed "ExchangeID_InstrumentID" with
        /// the raw, unconverted exchange ID. The queue is replayed and cleared once the quote base
        /// is ready.
        /// </summary>
        private ConcurrentDictionary<string, ReqDepthMarketDataField> m_delaySubscribedCodes;
        private Action<RspQryHQMarketReference> _OnRspQryHQMarketReference;
        /// <summary>
        /// Each accessor swaps the delegate lock-free. It reads the current delegate, builds a
        /// combined copy, and publishes it with CompareExchange, retrying if another thread changed
        /// the field in between. Concurrent adds and removes therefore never lose a handler.
        /// </summary>
        public override event Action<RspQryHQMarketReference> OnRspQryHQMarketReference
        {
            add
            {
                Action<RspQryHQMarketReference> action2;
                Action<RspQryHQMarketReference> onRspQryHQMarketReference = this._OnRspQryHQMarketReference;
                do
                {
                    action2 = onRspQryHQMarketReference;
                    Action<RspQryHQMarketReference> action3 = (Action<RspQryHQMarketReference>)Delegate.Combine(action2, value);
                    onRspQryHQMarketReference = Interlocked.CompareExchange<Action<RspQryHQMarketReference>>(ref this._OnRspQryHQMarketReference, action3, action2);
                }
                while (!ReferenceEquals(onRspQryHQMarketReference, action2));
            }
            remove
            {
                Action<RspQryHQMarketReference> action2;
                Action<RspQryHQMarketReference> onRspQryHQMarketReference = this._OnRspQryHQMarketReference;
                do
                {
                    action2 = onRspQryHQMarketReference;
                    Action<RspQryHQMarketReference> action3 = (Action<RspQryHQMarketReference>)Delegate.Remove(action2, value);
                    onRspQryHQMarketReference = Interlocked.CompareExchange<Action<RspQryHQMarketReference>>(ref this._OnRspQryHQMarketReference, action3, action2);
                }
                while (!ReferenceEquals(onRspQryHQMarketReference, action2));
            }
        }

        private Action<RspQryHQSnapshot> _OnRtnDepthMarketData;
        /// <summary>
        /// Same compare-and-swap accessor pattern. This is the event UMDS_OnPublished raises for
        /// each accepted snapshot, using a local copy of the field so a concurrent remove cannot
        /// null it between the check and the call.
        /// </summary>
        public override event Action<RspQryHQSnapshot> OnRtnDepthMarketData
        {
            add
            {
                Action<RspQryHQSnapshot> action2;
                Action<RspQryHQSnapshot> onRtnDepthMarketData = this._OnRtnDepthMarketData;
                do
                {
                    action2 = onRtnDepthMarketData;
                    Action<RspQryHQSnapshot> action3 = (Action<RspQryHQSnapshot>)Delegate.Combine(action2, value);
                    onRtnDepthMarketData = Interlocked.CompareExchange<Action<RspQryHQSnapshot>>(ref this._OnRtnDepthMarketData, action3, action2);
                }
                while (!ReferenceEquals(onRtnDepthMarketData, action2));
            }
            remove
            {
                Action<RspQryHQSnapshot> action2;
                Action<RspQryHQSnapshot> onRtnDepthMarketData = this._OnRtnDepthMarketData;
                do
                {
                    action2 = onRtnDepthMarketData;
                    Action<RspQryHQSnapshot> action3 = (Action<RspQryHQSnapshot>)Delegate.Remove(action2, value);
                    onRtnDepthMarketData = Interlocked.CompareExchange<Action<RspQryHQSnapshot>>(ref this._OnRtnDepthMarketData, action3, action2);
                }
                while (!ReferenceEquals(onRtnDepthMarketData, action2));
            }
        }

        private Action<RspInfoField, bool> _OnRspDepthMarketDataSubscribe;
        /// <summary>
        /// Same lock-free accessor pattern as the events above, applied to the subscribe-response
        /// delegate.
        /// </summary>
        public override event Action<RspInfoField, bool> OnRspDepthMarketDataSubscribe
        {
            add
            {
                Action<RspInfoField, bool> action2;
                Action<RspInfoField, bool> onRspDepthMarketDataSubscribe = this._OnRspDepthMarketDataSubscribe;
                do
                {
                    action2 = onRspDepthMarketDataSubscribe;
                    Action<RspInfoField, bool> action3 = (Action<RspInfoField, bool>)Delegate.Combine(action2, value);
                    onRspDepthMarketDataSubscribe = Interlocked.CompareExchange<Action<RspInfoField, bool>>(ref this._OnRspDepthMarketDataSubscribe, action3, action2);
                }
                while (!ReferenceEquals(onRspDepthMarketDataSubscribe, action2));
            }
            remove
            {
                Action<RspInfoField, bool> action2;
                Action<RspInfoField, bool> onRspDepthMarketDataSubscribe = this._OnRspDepthMarketDataSubscribe;
                do
                {
                    action2 = onRspDepthMarketDataSubscribe;
                    Action<RspInfoField, bool> action3 = (Action<RspInfoField, bool>)Delegate.Remove(action2, value);
                    onRspDepthMarketDataSubscribe = Interlocked.CompareExchange<Action<RspInfoField, bool>>(ref this._OnRspDepthMarketDataSubscribe, action3, action2);
                }
                while (!ReferenceEquals(onRspDepthMarketDataSubscribe, action2));
            }
        }

        private Action<RspInfoField, bool> _OnRspDepthMarketDataCancel;
        /// <summary>
        /// Same lock-free accessor pattern, applied to the cancel-response delegate.
        /// </summary>
        public override event Action<RspInfoField, bool> OnRspDepthMarketDataCancel
        {
            add
            {
                Action<RspInfoField, bool> action2;
                Action<RspInfoField, bool> onRspDepthMarketDataCancel = this._OnRspDepthMarketDataCancel;
                do
                {
                    action2 = onRspDepthMarketDataCancel;
                    Action<RspInfoField, bool> action3 = (Action<RspInfoField, bool>)Delegate.Combine(action2, value);
                    onRspDepthMarketDataCancel = Interlocked.CompareExchange<Action<RspInfoField, bool>>(ref this._OnRspDepthMarketDataCancel, action3, action2);
                }
                while (!ReferenceEquals(onRspDepthMarketDataCancel, action2));
            }
            remove
            {
                Action<RspInfoField, bool> action2;
                Action<RspInfoField, bool> onRspDepthMarketDataCancel = this._OnRspDepthMarketDataCancel;
                do
                {
                    action2 = onRspDepthMarketDataCancel;
                    Action<RspInfoField, bool> action3 = (Action<RspInfoField, bool>)Delegate.Remove(action2, value);
                    onRspDepthMarketDataCancel = Interlocked.CompareExchange<Action<RspInfoField, bool>>(ref this._OnRspDepthMarketDataCancel, action3, action2);
                }
                while (!ReferenceEquals(onRspDepthMarketDataCancel, action2));
            }
        }

        private Action<ConnectStatus> _OnConnected;
        /// <summary>
        /// Same lock-free accessor pattern, applied to the connected delegate.
        /// </summary>
        public override event Action<ConnectStatus> OnConnected
        {
            add
            {
                Action<ConnectStatus> action2;
                Action<ConnectStatus> onConnected = this._OnConnected;
                do
                {
                    action2 = onConnected;
                    Action<ConnectStatus> action3 = (Action<ConnectStatus>)Delegate.Combine(action2, value);
                    onConnected = Interlocked.CompareExchange<Action<ConnectStatus>>(ref this._OnConnected, action3, action2);
                }
                while (!ReferenceEquals(onConnected, action2));
            }
            remove
            {
                Action<ConnectStatus> action2;
                Action<ConnectStatus> onConnected = this._OnConnected;
                do
                {
                    action2 = onConnected;
                    Action<ConnectStatus> action3 = (Action<ConnectStatus>)Delegate.Remove(action2, value);
                    onConnected = Interlocked.CompareExchange<Action<ConnectStatus>>(ref this._OnConnected, action3, action2);
                }
                while (!ReferenceEquals(onConnected, action2));
            }
        }

        private Action<ConnectStatus> _OnDisconnected;
        /// <summary>
        /// Same lock-free accessor pattern, applied to the disconnected delegate.
        /// </summary>
        public override event Action<ConnectStatus> OnDisconnected
        {
            add
            {
                Action<ConnectStatus> action2;
                Action<ConnectStatus> onDisconnected = this._OnDisconnected;
                do
                {
                    action2 = onDisconnected;
                    Action<ConnectStatus> action3 = (Action<ConnectStatus>)Delegate.Combine(action2, value);
                    onDisconnected = Interlocked.CompareExchange<Action<ConnectStatus>>(ref this._OnDisconnected, action3, action2);
                }
                while (!ReferenceEquals(onDisconnected, action2));
            }
            remove
            {
                Action<ConnectStatus> action2;
                Action<ConnectStatus> onDisconnected = this._OnDisconnected;
                do
                {
                    action2 = onDisconnected;
                    Action<ConnectStatus> action3 = (Action<ConnectStatus>)Delegate.Remove(action2, value);
                    onDisconnected = Interlocked.CompareExchange<Action<ConnectStatus>>(ref this._OnDisconnected, action3, action2);
                }
                while (!ReferenceEquals(onDisconnected, action2));
            }
        }

        /// <summary>
        /// Creates both dictionaries before anything else, because adapter callbacks from the
        /// started task may reach them. The static CH5Link.ErrorCallBack is replaced with a handler
        /// that does nothing, on every construction.
        /// </summary>
        public QuoteApiQUABERIXImpl(ServerConfig hqserver)
        {
            this.m_subscribedCode = new ConcurrentDictionary<string, int>();
            this.m_delaySubscribedCodes = new ConcurrentDictionary<string, ReqDepthMarketDataField>();
            CH5Link.ErrorCallBack = delegate {
            };
            string appSecret = "";
            string appKey = "";
            appSecret = hqserver.GetParams("AppSecret");
            appKey = hqserver.GetParams("AppKey");
            string options = hqserver.GetParams("QUABERIXPath");
            // The adapter is started only when QUABERIXPath is set. If it is empty, the adapter stays
            // null, every request is queued and returns -1, and the queue is never replayed.
            if (!string.IsNullOrEmpty(options))
            {
                if (!File.Exists(options))
                {
                    // A configured path that does not exist falls back to the relative
                    // "config\quaberix.xml". Whether that file exists is not checked.
                    options = "config\\quaberix.xml";
                }
                this.initQUABERIXAdapter(options, appKey, appSecret);
            }
        }

        /// <summary>
        /// The three handlers are attached before the task starts, so callbacks raised during Init
        /// or Connect reach this instance. The task is started immediately and never awaited.
        /// Failures inside it are only logged, and the constructor returns as usual with the quote
        /// base still null.
        /// </summary>
        private void initQUABERIXAdapter(string path, string appKey, string appSecret)
        {
            QuaberixContext.QuoteAdapter.OnQuoteInitialized += new OnQuoteInitializedEventHandler(this.QuoteAdapter_OnQuoteInitialized);
            QuaberixContext.QuoteAdapter.OnConnected += new OnServerStatusChangedEventHandler(this.OnServerStatusChangedEventHandler);
            QuaberixContext.QuoteAdapter.OnQuoteDataInitialized += new OnQuoteDataInitializedEventHandler(this.QuoteAdapter_OnQuoteDataInitialized);
            Task task = new Task(delegate {
                try
                {
                    // The config is loaded and patched with the credentials first, because Init
                    // reads the patched object.
                    AdapterConfig config = AdapterConfig.Load(path);
                    this.InitQUABERIXAdapterConfig(config, appKey, appSecret);
                    // Every quote service starts the one shared adapter, so they take turns.
                    lock (adapterLocker)
                    {
                        QuaberixContext.QuoteAdapter.Init(config);
                        QuaberixContext.QuoteAdapter.Connect(10);
                    }
                }
                catch (Exception exception)
                {
                    NLogger.LogSysFatal(exception, "QUABERIXRiskFederation Start fail");
                }
            });
            task.Start();
        }

        /// <summary>
        /// Runs once the adapter reports its data loaded, the last step of startup. The quote base
        /// is fetched first, so the replayed ReqDepthMarketDataSubscribe finds it set and sends the
        /// queued codes instead of queueing them again.
        /// </summary>
        private void QuoteAdapter_OnQuoteDataInitialized(object s, List<string> l)
        {
            try
            {
                this.initQuoteAdapter();
                this.m_IsDelayOK = true;
                // The replay runs on a snapshot list of the queued values. The queue is cleared
                // only after the replay and log succeed, so if either throws, the entries stay
                // queued while the flag is already true.
                if (!this.m_delaySubscribedCodes.IsEmpty)
                {
                    // Queued fields still carry their raw exchange IDs. The replay converts them
                    // in place, exactly as a direct call would.
                    List<ReqDepthMarketDataField> list = this.m_delaySubscribedCodes.Values.ToList<ReqDepthMarketDataField>();
                    this.ReqDepthMarketDataSubscribe(list);
                    NLogger.LogBusiInfo("补订阅代码: " + string.Join(",", from r in list select r.ExchangeID + "." + r.InstrumentID), "HQAPI-QuoteApiQUABERIXImpl");
                    this.m_delaySubscribedCodes.Clear();
                }
            }
            catch (Exception exception)
            {
                NLogger.LogSysError(exception, "HQAPI-初始化IUV适配器异常");
            }
        }

        /// <summary>
        /// Removing each handler before adding it keeps one registration per instance, even if this
        /// runs again on another data-initialised callback. If GetQuoteBase returns null, nothing
        /// is hooked and the field stays null.
        /// </summary>
        private void initQuoteAdapter()
        {
            this.quoteAdapter = QuaberixContext.QuoteAdapter.ConfigManager.GetQuoteBase("MdSpi", null);
            if (this.quoteAdapter != null)
            {
                this.quoteAdapter.OnPublished -= new OnQuotePublishedEventHandler(this.UMDS_OnPublished);
                this.quoteAdapter.OnPublished += new OnQuotePublishedEventHandler(this.UMDS_OnPublished);
                this.quoteAdapter.OnReceiveSubscribeResult -= new OnReceiveSubscribeResultEventHandler(this.UMDS_OnReceiveSubscribeResult);
                this.quoteAdapter.OnReceiveSubscribeResult += new OnReceiveSubscribeResultEventHandler(this.UMDS_OnReceiveSubscribeResult);
            }
        }

        /// <summary>
        /// Finds the first quote adapter whose ClassName is "MdSpi" and writes the credentials into
        /// its nested "CustomData" dictionary, creating it if absent and overwriting existing
        /// entries. Without such an adapter, the config is left unchanged.
        /// </summary>
        private void InitQUABERIXAdapterConfig(AdapterConfig config, string appkey, string appseccret)
        {
            Adapter adapter = config.QuoteAdapters.FirstOrDefault<Adapter>(d => d.ClassName == "MdSpi");
            if (adapter != null)
            {
                // If either value is empty, both are replaced together by the fixed defaults, so a
                // key is never paired with an empty secret.
                if (string.IsNullOrEmpty(appkey) || string.IsNullOrEmpty(appseccret))
                {
                    appkey = "YOUR_APP_KEY";
                    appseccret = "YOUR_APP_SECRET";
                }
                if (adapter.CustomData.ContainsKey("CustomData"))
                {
                    Dictionary<string, string> dictionary = adapter.CustomData["CustomData"];
                    if (!dictionary.ContainsKey("APP_KEY"))
                    {
                        dictionary.Add("APP_KEY", appkey);
                    }
                    else
                    {
                        dictionary["APP_KEY"] = appkey;
                    }
                    if (!dictionary.ContainsKey("APP_SECRET"))
                    {
                        dictionary.Add("APP_SECRET", appseccret);
                    }
                    else
                    {
                        dictionary["APP_SECRET"] = appseccret;
                    }
                }
                else
                {
                    adapter.CustomData.Add("CustomData", new Dictionary<string, string> { 
                        { "APP_KEY", appkey },
                        { 
                            "APP_SECRET",
                            appseccret
                        }
                     });
                }
            }
        }

        /// <summary>
        /// Only a Successed status continues startup; any other status does nothing here. InitData
        /// runs on its own thread, so this callback returns without waiting for the exchange list
        /// to load. Its completion is reported through OnQuoteDataInitialized.
        /// </summary>
        private void QuoteAdapter_OnQuoteInitialized(object o, Adapter a, QUABERIX.Common.Models.SessionStatus bInitialized)
        {
            if (bInitialized == QUABERIX.Common.Models.SessionStatus.Successed)
            {
                Thread thread = new Thread(() => {
                    List<string> exchCodeList = new List<string> { "XSHG","XSHG_X","XSHG_Y","XSHG_Z","XSHG_XY","XSHG_YZ","XSHG_ZX", "XSHE", "XSHE_X", "XSHE_Y", "XSHE_Z", "XSHE_XY", "NEEQ", "SXE","SXEZQ" };
                    QuaberixContext.QuoteAdapter.InitData(exchCodeList, -1);
                });
                thread.Start();
            }
        }

        /// <summary>
        /// Maps the adapter's server status onto the base class state: Successed means Connected,
        /// and every other status means Disconnected.
        /// </summary>
        public void OnServerStatusChangedEventHandler(object sender, ServerInfo serverInfo, SessionStatus status)
        {
            if (status == SessionStatus.Successed)
            {
                base.ConnectStatus = ApiStatus.Connected;
            }
            else
            {
                base.ConnectStatus = ApiStatus.Disconnected;
            }
        }

        /// <summary>
        /// Rebuilds the "Mic.ProdCode" key in the same format the request methods store. Only
        /// snapshots for subscribed codes are converted with HqTool.ConvertFromQuoteShot and
        /// raised.
        /// </summary>
        private void UMDS_OnPublished(object sender, QuoteSnapshot snapshot)
        {
            if (snapshot != null)
            {
                if (this.m_subscribedCode.ContainsKey(string.Format("{0}.{1}", snapshot.Mic, snapshot.ProdCode)))
                {
                    // Snapshots whose Mic contains "NEEQ" are dropped here, even when that code is
                    // in the subscribed set.
                    if (snapshot.Mic.Contains("NEEQ"))
                    {
                        return;
                    }
                    RspQryHQSnapshot rspQryHQSnapshot = HqTool.ConvertFromQuoteShot(snapshot);
                    Action<RspQryHQSnapshot> onRtnDepthMarketData = this._OnRtnDepthMarketData;
                    if (null != onRtnDepthMarketData)
                    {
                        onRtnDepthMarketData(rspQryHQSnapshot);
                    }
                }
            }
        }

        private void UMDS_OnReceiveSubscribeResult(object sender, SubscribeResultInfo result)
        {
        }

        /// <summary>
        /// Returns -1 when the quote base is missing, whether or not the codes were queued, and 0
        /// otherwise, even if every field was invalid and nothing was sent. The fields in the
        /// caller's list are changed: ExchangeID is overwritten with the converted value.
        /// </summary>
        public override int ReqDepthMarketDataSubscribe(List<ReqDepthMarketDataField> pReqDepthMarketDataSubscribe)
        {
            if (this.quoteAdapter == null)
            {
                // Queueing happens only before data initialisation finishes. A request that
                // arrives after the flag is set while the quote base is still null is logged and
                // lost.
                if (!this.m_IsDelayOK)
                {
                    foreach (ReqDepthMarketDataField field in pReqDepthMarketDataSubscribe)
                    {
                        this.addDelaySubscribeCode(field);
                    }
                }
                NLogger.LogSysError("QuoteAdapter == null", "HQAPI-QuoteApiQUABERIXImpl");
                return -1;
            }
            List<QuoteCode> subscribeCodeList = new List<QuoteCode>();
            foreach (ReqDepthMarketDataField field2 in pReqDepthMarketDataSubscribe)
            {
                field2.ExchangeID = Util.SelfTypeToH5(field2.ExchangeID);
                // A field with an empty exchange ID after conversion, or an empty instrument, is
                // logged and skipped, while the rest of the batch is still sent. The instrument is
                // upper-cased before it goes into the QuoteCode.
                if (!string.IsNullOrEmpty(field2.ExchangeID) && !string.IsNullOrEmpty(field2.InstrumentID))
                {
                    subscribeCodeList.Add(new QuoteCode(field2.InstrumentID.ToUpper(), field2.ExchangeID));
                }
                else
                {
                    NLogger.LogSysError("ReqDepthMarketDataSubscribe-请求订阅代码不规范：" + field2.ExchangeID + "." + field2.InstrumentID, "HQAPI-QuoteApiQUABERIXImpl");
                }
            }
            if (subscribeCodeList.Count > 0)
            {
                this.quoteAdapter.Subscribe(subscribeCodeList, this, SubscribeType.Add);
                StringBuilder builder = new StringBuilder();
                string str = string.Empty;
                // Each code goes into the filter set after Subscribe is called, so a snapshot
                // published in between is dropped. TryAdd ignores codes that are already present.
                foreach (QuoteCode code in subscribeCodeList)
                {
                    str = string.Format("{0}.{1}", code.Mic, code.ProdCode);
                    builder.Append(str);
                    this.m_subscribedCode.TryAdd(str, 1);
                }
                // str holds only the last code of the loop, so a batch of several codes logs just
                // that one.
                NLogger.LogSysInfo("订阅" + str + "的行情", "");
            }
            return 0;
        }

        /// <summary>
        /// Mirrors the subscribe path: the same null check and -1 result, the same in-place
        /// conversion and validation, and 0 whenever the quote base exists.
        /// </summary>
        public override int ReqDepthMarketDataCancel(List<ReqDepthMarketDataField> pReqDepthMarketDataSubscribe)
        {
            if (this.quoteAdapter == null)
            {
                // Before initialisation, cancelling only removes the code from the pending queue.
                // The queue key uses the raw exchange ID, so it matches an entry queued with the
                // same raw values.
                if (!this.m_IsDelayOK)
                {
                    foreach (ReqDepthMarketDataField field in pReqDepthMarketDataSubscribe)
                    {
                        this.removeDelaySubscribeCode(field);
                    }
                }
                NLogger.LogSysError("quoteAdapter == null", "HQAPI-QuoteApiQUABERIXImpl");
                return -1;
            }
            List<QuoteCode> subscribeCodeList = new List<QuoteCode>();
            foreach (ReqDepthMarketDataField field2 in pReqDepthMarketDataSubscribe)
            {
                field2.ExchangeID = Util.SelfTypeToH5(field2.ExchangeID);
                if (!string.IsNullOrEmpty(field2.ExchangeID) && !string.IsNullOrEmpty(field2.InstrumentID))
                {
                    subscribeCodeList.Add(new QuoteCode(field2.InstrumentID.ToUpper(), field2.ExchangeID));
                }
                else
                {
                    NLogger.LogSysError("ReqDepthMarketDataCancel-请求取消订阅代码不规范：" + field2.ExchangeID + "." + field2.InstrumentID, "HQAPI-QuoteApiQUABERIXImpl");
                }
            }
            if (subscribeCodeList.Count > 0)
            {
                // Unsubscribing goes through the same Subscribe call, with
                // SubscribeType.Cancel selecting the action.
                this.quoteAdapter.Subscribe(subscribeCodeList, this, SubscribeType.Cancel);
                StringBuilder builder = new StringBuilder();
                string str = string.Empty;
                foreach (QuoteCode code in subscribeCodeList)
                {
                    int num;
                    // Removing a code that was never subscribed is harmless; TryRemove returns
                    // false and the result is ignored. Once the key is gone, later snapshots for
                    // that code are dropped by UMDS_OnPublished.
                    this.m_subscribedCode.TryRemove(string.Format("{0}.{1}", code.Mic, code.ProdCode), out num);
                    str = string.Format("{0}.{1}", code.Mic, code.ProdCode);
                    builder.Append(str);
                }
                NLogger.LogSysInfo("取消" + str + "的订阅", "");
            }
            return 0;
        }

        /// <summary>
        /// Copies only ExchangeID and InstrumentID, so later changes to the caller's object cannot
        /// change the queued request. For ExchangeID "A" and InstrumentID "1", the key is "A_1". A
        /// duplicate key keeps the first entry and only logs.
        /// </summary>
        private void addDelaySubscribeCode(ReqDepthMarketDataField req)
        {
            ReqDepthMarketDataField field = new ReqDepthMarketDataField
            {
                ExchangeID = req.ExchangeID,
                InstrumentID = req.InstrumentID
            };
            string key = field.ExchangeID + "_" + field.InstrumentID;
            if (this.m_delaySubscribedCodes.TryAdd(key, field))
            {
                NLogger.LogSysInfo("不存在则添加订阅的代码[" + key, "尚未初始化时，订阅代码");
            }
            else
            {
                NLogger.LogSysInfo("已经存在则订阅的代码[" + key, "尚未初始化时，订阅代码");
            }
        }

        /// <summary>
        /// Removes the entry with the same "ExchangeID_InstrumentID" key that addDelaySubscribeCode
        /// builds. A key that is not present is only logged, so cancelling an unqueued code has no
        /// other effect.
        /// </summary>
        private void removeDelaySubscribeCode(ReqDepthMarketDataField req)
        {
            ReqDepthMarketDataField field;
            string key = req.ExchangeID + "_" + req.InstrumentID;
            if (this.m_delaySubscribedCodes.TryRemove(key, out field))
            {
                NLogger.LogSysInfo("不移除存在则订阅的代码[" + key, "尚未初始化时，取消订阅代码");
            }
            else
            {
                NLogger.LogSysInfo("已经移除则订阅的代码[" + key, "尚未初始化时，取消订阅代码");
            }
        }
    }
}
