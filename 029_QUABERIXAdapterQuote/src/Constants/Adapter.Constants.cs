/*
 * Holds string constants in two static classes: four cache entry names and a long list of function
 * names covering K-lines, trends, ticks, snapshots, subscriptions, servers, signals, static data
 * and bond and bank quotes. Each FunctionConstant value spells its own identifier exactly, so no
 * two of those values are equal. Because the members are const, their values are copied into any
 * assembly that references them when it is compiled, so changing a value means rebuilding those
 * assemblies too.
 */
namespace QUABERIX.Adapter.Quote.Constants
{
    public static class CacheConstant
    {
        public const string PreName = "PreName";
        /// <summary>
        /// PreNameMicAbbr's value is "PreNameMic", without the Abbr suffix, while
        /// ShortCutsMicAbbr's value keeps it, so these values cannot be derived from their
        /// identifiers.
        /// </summary>
        public const string PreNameMicAbbr = "PreNameMic";
        public const string ShortCuts = "ShortCuts";
        public const string ShortCutsMicAbbr = "ShortCutsMicAbbr";
    }

    /// <summary>
    /// Any code that compares against these strings must use the spellings exactly as written,
    /// including AllSevers, Keyborad and Transcation, since the value and the identifier match
    /// character for character.
    /// </summary>
    public static class FunctionConstant
    {
        /// <summary>
        /// 所有行情服务器
        /// </summary>
        public const string AllSevers = "AllSevers";

        /// <summary>
        /// 取出连接状态正常的行情服务器
        /// </summary>
        public const string AliveServers = "AliveServers";

        /// <summary>
        /// Gets the connected servers.
        /// </summary>
        /// <value>The connected servers.</value>
        public const string ConnectedServers = "ConnectedServers";
         
        /// <summary>
        /// AnomalySignal has no verb prefix and is a separate value from InitAnomalySignal further
        /// down.
        /// </summary>
        public const string AnomalySignal = "AnomalySignal";

        /// <summary>
        /// 获取K线
        /// </summary>
        public const string GetKLineByOffset = "GetKLineByOffset";

        public const string GetGroupKLineByOffset = "GetGroupKLineByOffset";

        /// <summary>
        /// GetOptionCompositeBuildMonitorKLineByOffset and ClearOptionCompositeBuildMonitorCache
        /// share one stem; the snapshot form, GetOptionCompositeBuildMonitorSnapshot, sits with the
        /// cache getters below.
        /// </summary>
        public const string GetOptionCompositeBuildMonitorKLineByOffset = "GetOptionCompositeBuildMonitorKLineByOffset";

        public const string ClearOptionCompositeBuildMonitorCache = "ClearOptionCompositeBuildMonitorCache";

        /// <summary>
        /// 获取某日某周期K线
        /// </summary>
        public const string GetKLineByRange = "GetKLineByRange";

        /// <summary>
        /// 获取分时
        /// </summary>
        public const string GetTrend = "GetTrend";

        /// <summary>
        /// 获取实时分时
        /// </summary>
        public const string GetTrendRealTime = "GetTrendRealTime";

        /// <summary>
        /// 获取5日分时
        /// </summary>
        public const string GetTrendDay5 = "GetTrendDay5";

        /// <summary>
        /// 获取当天所有明细
        /// </summary>
        public const string GetTick = "GetTick";

        /// <summary>
        /// GetTick, GetTickByMin and GetTickByRange share the GetTick prefix but are three distinct
        /// values, so matching by prefix would not tell them apart.
        /// </summary>
        public const string GetTickByMin = "GetTickByMin";

        /// <summary>
        /// 通过偏移量获取当天Tick
        /// </summary>
        public const string GetTickByRange = "GetTickByRange";

        /// <summary>
        /// 获取快照和静态属性
        /// </summary>
        public const string GetSnapshot = "GetSnapshot";

        /// <summary>
        /// GetPrePostSnapshot, GetHKVCMSnapshot and GetHKCASSnapshot each extend the GetSnapshot
        /// name and are separate values.
        /// </summary>
        public const string GetPrePostSnapshot = "GetPrePostSnapshot";

        public const string GetHKVCMSnapshot = "GetHKVCMSnapshot";

        public const string GetHKCASSnapshot = "GetHKCASSnapshot";

        /// <summary>
        /// 获取商品键盘精灵
        /// </summary>
        public const string GetKeyboradWizard = "GetKeyboradWizard";

        /// <summary>
        /// 从服务器获取商品键盘精灵
        /// </summary>
        public const string GetKeyboradWizardFromServer = "GetKeyboradWizardFromServer";

        /// <summary>
        /// Four names start with GetKeyboradWizard, and the plain one is a prefix of the other
        /// three.
        /// </summary>
        public const string GetKeyboradWizardForOutsidePartFutures = "GetKeyboradWizardForOutsidePartFutures";

        /// <summary>
        /// 获取商品键盘精灵
        /// </summary>
        public const string GetKeyboradWizardPreName = "GetKeyboradWizardPreName";

        /// <summary>
        /// Sort is the only entry here with neither a Get, Init, Subscribe, Clear, Is or Has
        /// prefix.
        /// </summary>
        public const string Sort = "Sort";
        public const string GetSortGroup = "GetSortGroup";

        public const string GetMarketList = "GetMarketList";
        public const string GetProductList = "GetProductList";

        public const string GetProductInfo = "GetProductInfo";

        /// <summary>
        /// GetSnapshotByCache and GetGroupSnapshotByCache follow the same Group-inserted pattern as
        /// GetKLineByOffset and GetGroupKLineByOffset; GetTradeSectionsByCache is the only other
        /// ByCache name.
        /// </summary>
        public const string GetSnapshotByCache = "GetSnapshotByCache";
        public const string GetGroupSnapshotByCache = "GetGroupSnapshotByCache";
        public const string GetOptionCompositeBuildMonitorSnapshot = "GetOptionCompositeBuildMonitorSnapshot";
        public const string GetBelongBlock = "GetBelongBlock";

        public const string GetExRights = "GetExRights";

        /// <summary>
        /// Subscribe is a prefix of each of the fourteen Subscribe names that follow it, so
        /// comparisons must be exact.
        /// </summary>
        public const string Subscribe = "Subscribe";
        public const string SubscribeEx = "SubscribeEx";
        public const string SubscribeGroup = "SubscribeGroup";
        public const string SubscribeOptionIndex = "SubscribeOptionIndex";
        public const string SubscribeBankHQ = "SubscribeBankHQ";
        public const string SubscribeBondBJHQ = "SubscribeBondBJHQ";
        public const string SubscribeBondGSCJHQ = "SubscribeBondGSCJHQ";
        public const string SubscribeNewBondMktOrderHQ = "SubscribeNewBondMktOrderHQ";
        public const string SubscribeRemainAmountHQ = "SubscribeRemainAmountHQ";
        public const string SubscribeCommodityMarketHQ = "SubscribeCommodityMarketHQ";
        public const string SubscribeHSPostQuoteByMarket = "SubscribeHSPostQuoteByMarket";
        public const string SubscribeNewBondTransHQ = "SubscribeNewBondTransHQ";
        public const string SubscribePrePostHQ = "SubscribePrePostHQ";
        public const string SubscribeHKVCM = "SubscribeHKVCM";
        public const string SubscribeHKCAS = "SubscribeHKCAS";
        /// <summary>
        /// CancelSubscribe is the only cancel name, and nothing here pairs it with a particular
        /// Subscribe value.
        /// </summary>
        public const string CancelSubscribe = "CancelSubscribe";

        /// <summary>
        /// 服务器切换
        /// </summary>
        public const string ServerSwitch = "ServerSwitch";

        /// <summary>
        /// 服务器测试
        /// </summary>
        public const string ServerTest = "ServerTest";

        /// <summary>
        /// 默认初始化回调
        /// </summary>
        public const string Init = "Init";

        /// <summary>
        /// 行情服务器连接成功
        /// </summary>
        public const string Connect = "Connect";

        /// <summary>
        /// 初始行情数据
        /// </summary>
        public const string InitData = "InitData";

        /// <summary>
        /// L2TranscationSubscribe and L2OrderSubscribe put the level before the verb, unlike the
        /// Subscribe run above; the L1 subscribe pair below uses the same shape.
        /// </summary>
        public const string L2TranscationSubscribe = "L2TranscationSubscribe";
        public const string L2OrderSubscribe = "L2OrderSubscribe";

        /// <summary>
        /// 成交
        /// </summary>
        public const string GetL2Transcation = "GetL2Transcation";

        /// <summary>
        /// 委托
        /// </summary>
        public const string GetL2Order = "GetL2Order";

        /// <summary>
        /// 获取板块
        /// </summary>
        public const string GetStockBlock = "GetStockBlock";

        /// <summary>
        /// 获取行情服务器信息
        /// </summary>
        public const string GetServerInfo = "GetServerInfo";

        /// <summary>
        /// 获取异动提示
        /// </summary>
        public const string InitAnomalySignal = "InitAnomalySignal";

        /// <summary>
        /// InitMonitoringSignal pairs with InitAnomalySignal and shares the Init prefix with Init
        /// and InitData.
        /// </summary>
        public const string InitMonitoringSignal = "InitMonitoringSignal";

        /// <summary>
        /// 通过MarketCode获取BizType
        /// </summary>
        public const string GetBizType = "GetBizType";

        public const string GetMarketNameByCode = "GetMarketNameByCode";

        /// <summary>
        /// 获取静态文件（可以配合使用缓存）
        /// </summary>
        public const string GetStaticFile = "GetStaticFile";

        public const string GetUnderlyingCode = "GetUnderlyingCode";

        /// <summary>
        /// GetExeRights and GetExeRightsByDate differ from GetExRights above by one letter, so
        /// these values must not be swapped.
        /// </summary>
        public const string GetExeRights = "GetExeRights";
        public const string GetF10Index = "GetF10Index";
        public const string GetF10Txt = "GetF10Txt";

        public const string GetCodeProperty = "GetCodeProperty";

        public const string GetExeRightsByDate = "GetExeRightsByDate";

        public const string GetCustomMarketInfo = "GetCustomMarketInfo";

        public const string GetUnderlyingList = "GetUnderlyingList";

        public const string GetOptionContractVarietyList = "GetOptionContractVarietyList";

        public const string GetBankHQSnapshot = "GetBankHQSnapshot";

        public const string GetQuoteLevel = "GetQuoteLevel";

        /// <summary>
        /// IsCloneSnapshot, like HasMarketAuth further down, reads as a question, but its value is
        /// still just its identifier.
        /// </summary>
        public const string IsCloneSnapshot = "IsCloneSnapshot";

        public const string GetGroupTick = "GetGroupTick";
        public const string GetGroupTrend = "GetGroupTrend";

        public const string GetNoticeList = "GetNoticeList";

        public const string GetOptionIVTrend = "GetOptionIVTrend";
        public const string GetOcallTick = "GetOcallTick";
        public const string GetGilCode = "GetGilCode";

        public const string GetTradeSectionsByCache = "GetTradeSectionsByCache";

        // 千档接口
        public const string GetThousandLevelSnapshot = "GetThousandLevelSnapshot";
        /// <summary>
        /// The thousand-level names form a group of three, and GetThousandLevelEntrustDetail is a
        /// prefix of its ByRange form.
        /// </summary>
        public const string GetThousandLevelEntrustDetail = "GetThousandLevelEntrustDetail";
        public const string GetThousandLevelEntrustDetailByRange = "GetThousandLevelEntrustDetailByRange";
        // GetStaticSnapshot 不会下载外部静态文件，仅查询本地静态文件
        public const string GetStaticSnapshot = "GetStaticSnapshot";

        public const string GetTickSnapshot = "GetTickSnapshot";
        public const string GetUnderlyingInfo = "GetUnderlyingInfo";

        //获取T型报价数据
        public const string GetTTypeQuotation = "GetTTypeQuotation";
        /// <summary>
        /// GetTypeCode is a separate value from GetTTypeQuotation above, which has a doubled T.
        /// </summary>
        public const string GetTypeCode = "GetTypeCode";
        public const string GetUserAuth = "GetUserAuth";
        public const string HasMarketAuth = "HasMarketAuth";
        /// <summary>
        /// GetL1Transcation, GetL1Order and the two L1 subscribe names mirror the L2 names above,
        /// differing only in the level digit.
        /// </summary>
        public const string GetL1Transcation = "GetL1Transcation";
        public const string GetL1Order = "GetL1Order";
        public const string L1TranscationSubscribe = "L1TranscationSubscribe";
        public const string L1OrderSubscribe = "L1OrderSubscribe";

        // 国债成交行情
        public const string GetBondGSCJSnapshot = "GetBondGSCJSnapshot";
        /// <summary>
        /// The GetAll forms end in the plural Snapshots, while GetBondGSCJSnapshot and
        /// GetBondQDBJSnapshot end in the singular.
        /// </summary>
        public const string GetAllBondGSCJSnapshots = "GetAllBondGSCJSnapshots";
        public const string GetAllBondQDBJSnapshots = "GetAllBondQDBJSnapshots";
        // 国债全档报价行情
        public const string GetBondQDBJSnapshot = "GetBondQDBJSnapshot";
        /// <summary>
        /// These NewBond names use Market and Transcation, while the Subscribe run above uses
        /// MktOrder and Trans, so the two sets share no common suffix.
        /// </summary>
        public const string GetNewBondMarketOrder = "GetNewBondMarketOrder";
        public const string GetNewBondTranscationInfo = "GetNewBondTranscationInfo";

        /// <summary>
        /// GetBankHQ is a prefix of GetBankHQSnapshot above, but the two are distinct values.
        /// </summary>
        public const string GetBankHQ = "GetBankHQ";

        /// <summary>
        /// GetUnderlyingCode is a prefix of GetUnderlyingCodesByMarket, which sits beside
        /// GetUnderlyingList and GetUnderlyingInfo.
        /// </summary>
        public const string GetUnderlyingCodesByMarket = "GetUnderlyingCodesByMarket";
    }
}
