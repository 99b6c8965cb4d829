/*
 * Part of a quote adapter that wraps a depth-quote source reached through a ConfigManager. The
 * constructor prepares two subscription managers and an empty QuoteData cache, and leaves the
 * adapter uninitialized. Both Init overloads lead to one routine: the first call builds the
 * ConfigManager, shares the cache with the depth-quote source and binds that source's events to
 * the adapter's handlers; any later call reloads the configuration instead. Each call then starts
 * the source with the current configuration, wires the other sources and marks the adapter
 * initialized. The server-list properties are rebuilt from the configured server groups each time
 * they are read.
 */
using QUABERIX.Common;
using QUABERIX.Common.Models;
using QUABERIX.QuoteAdapter.QuoteCommon;
using System.Collections.Generic;
using System.Linq;

namespace QUABERIX.Adapter.Quote
{
    public partial class QuoteAdapter : IQuoteAdapter, IQuoteBase
    {

        #region 事件

        /// <summary>
        /// Raised to the adapter's own subscribers; the depth-quote source's event of the same name
        /// is bound to InitData_OnResetInitMarketProductDatas during the first initialization.
        /// </summary>
        public event OnResetInitMarketProductDatasEventHandler OnResetInitMarketProductDatas;

        /// <summary>
        /// Both subscription managers are created once, in the constructor, and the fields are
        /// readonly, so re-initialization keeps the same instances.
        /// </summary>
        private readonly SubscribeManager primarySubscribeManager;
        private readonly SubscribeManager secondarySubscribeManager;

        #endregion

        #region 外部属性

        /// <summary>
        /// 状态
        /// </summary>
        public QuoteAdapterStatus Status { get; private set; }

        /// <summary>
        /// 配置文件管理类
        /// </summary>
        public ConfigManager ConfigManager { get; private set; }


        /// <summary>
        /// The setter is public, so a caller can replace or null this; the first initialization
        /// puts a fresh QuoteData in place of a null and hands the object to the depth-quote
        /// source.
        /// </summary>
        public QuoteData CachedData { get; set; }

        /// <summary>
        /// 所有可能连接的服务器
        /// </summary>
        public IList<ServerInfo> AllSevers => ConfigManager.ServerGroups.SelectMany(m => m.Value).ToList();

        /// <summary>
        /// 所有存活的服务器
        /// </summary>
        public IList<ServerInfo> AliveServers => ConfigManager.ServerGroups.SelectMany(m => m.Value).Where(m => m.IsAlive).ToList();

        /// <summary>
        /// 已连接的服务器
        /// </summary>
        public IList<ServerInfo> ConnectedServers => ConfigManager.ServerGroups.SelectMany(m => m.Value).Where(m => m.IsConnected).ToList();

        /// <summary>
        /// 异动配置模块
        /// </summary>
        public IAnomalySignal AnomalySignal => ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE, null).InitAnomalySignal();

        /// <summary>
        /// 监控通道模块
        /// </summary>
        public IMonitoringSignal MonitoringSignal => ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE, null).InitMonitoringSignal();

        #endregion

        /// <summary>
        /// Status starts as UnInitialized so that the first Init skips the Dispose step.
        /// </summary>
        public QuoteAdapter()
        {
            primarySubscribeManager = new SubscribeManager();
            secondarySubscribeManager = new SubscribeManager();
            CachedData = new QuoteData();
            Status = QuoteAdapterStatus.UnInitialized;
        }

        /// <summary>
        /// 通过相对UpperPath的路径加载配置文件
        /// </summary>
        /// <param name="configFile"></param>
        public void Init(string configFile)
        {
            InitInternal(configFile);
        }
        /// <summary>
        /// UpperPath 获取
        /// </summary>
        /// <param name="config"></param>
        public void Init(AdapterConfig config)
        {
            InitInternal(config);
        }

        /// <summary>
        /// Typed dynamic so that one body serves both a file name and an AdapterConfig; the
        /// ConfigManager constructor and the string check below see the runtime type of the value.
        /// </summary>
        void InitInternal(dynamic config)
        {
            if (Status != QuoteAdapterStatus.UnInitialized)
            {
                // Calling Init again on an adapter that has been initialized tears it down before
                // anything is loaded again.
                this.Dispose();
            }
            // Only the first initialization takes this branch, so the handlers below are attached
            // once. Running += on each call would make every event reach its handler once more per
            // extra call.
            if (ConfigManager == null)
            {
                // Covers a caller who set CachedData to null through the public setter before the
                // first Init.
                CachedData = CachedData ?? new QuoteData();
                ConfigManager = new ConfigManager(config);
                // After this, the source and the adapter hold the same cache object, so data the
                // source stores through this reference can be read from CachedData.
                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).CachedData = CachedData;
                #region 事件绑定
                // Each GetQuoteBase call with DEPTHS_QUOTE selects the default source, and every
                // line forwards one of its events to the handler of the matching name.
                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnQuoteInitialized += adapter_OnQuoteInitialized;
                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnSessionStatusChanged += adapter_OnSessionStatusChanged;
                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnServerStatusChanged += adapter_OnServerStatusChanged;
                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnPublished += QuoteAdapter_OnPublished;
                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnPrePostQuotePublished += QuoteAdapter_OnPrePostQuotePublished;
                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnBankHQPublished += QuoteAdapter_OnBankHQPublished;
                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnMarketInitialized += QuoteAdapter_OnMarketInitialized;
                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnL2LoginOut += QuoteAdapter_OnL2LoginOut;
                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnL2TranscationPublish += QuoteAdapter_OnL2TranscationPublish;
                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnL2OrderPublish += QuoteAdapter_OnL2OrderPublish;
                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnConnected += adapter_OnConnected;
                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnResetInitMarketProductDatas += InitData_OnResetInitMarketProductDatas;
                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnNoticePublished += QuoteAdapter_OnNoticePublished;
                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnReceiveSubscribeResult += QuoteAdapter_OnReceiveSubscribeResult;
                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnUserAuthChanged += QuoteAdapter_OnUserAuthChanged;
                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnL1TranscationPublish += QuoteAdapter_OnL1TranscationPublish;
                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnL1OrderPublish += QuoteAdapter_OnL1OrderPublish;
                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnBondQDBJPublished += QuoteAdapter_OnBondQDBJPublished;
                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnGSQDBJPublished += HandOnGSQDBJPublished;
                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnBondGSCJPublished += QuoteAdapter_OnBondGSCJPublished;
                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnNewBondMktOrderPublished += adapter_OnNewBondMktOrderPublished;
                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnRemainAmountPublished += adapter_OnRemainAmountPublished;

                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnNewBondTranscationInfoPublished += QuoteAdapter_OnNewBondTranscationInfoPublished;

                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnCommodityOrderPublished += QuoteAdapter_OnCommodityOrderPublished;
                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnHSPostQuotePublished += QuoteAdapter_OnHSPostQuotePublished;

                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnHKVCMQuotePublished += Pub_OnHKVCMQuotePublished;
                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnHKCASQuotePublished += QuoteAdapter_OnHKCASQuotePublished;
                ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).OnParsingExceptionOccurred += QuoteAdapter_OnParsingExceptionOccurred;
                // Runs only on first initialization, after ConfigManager exists and the events are
                // bound.
                FiterProducts();
                #endregion
            }
            else
            {
                // Reload is given the config passed to this call, so a new file or AdapterConfig
                // replaces the one held by ConfigManager. A file name is loaded the way
                // ConfigManager's constructor loads it, relative to the application base directory.
                ConfigManager.Reload(config is string
                    ? AdapterConfig.Load(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, config))
                    : config);
            }

            // Runs on both paths, so after a reload the source is started with the configuration
            // that Reload left in ConfigManager.Config.
            ConfigManager.GetQuoteBase(BasicPartitionType.DEPTHS_QUOTE).Init(ConfigManager.Config);
            // The coexisting sources (routed apart from the default) are started and wired the same way.
            RegisterAllEvents();
            // Set last. If an earlier step throws, Status keeps its earlier value, and a following
            // Init uses that value to decide whether to dispose first.
            Status = QuoteAdapterStatus.Initialized;
        }

        #region 滤品
        private ProductFilterHandler productFilterHandler;
        #endregion

        private void QuoteAdapter_OnUserAuthChanged(object o, string p)
        {
            // The null check skips forwarding when no one has subscribed, which avoids invoking a
            // null delegate.
            if (OnUserAuthChanged != null)
            {
                OnUserAuthChanged(o, p);
            }
        }


    }
}
