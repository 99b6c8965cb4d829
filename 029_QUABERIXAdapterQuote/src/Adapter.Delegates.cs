using System.Collections.Generic;
using QUABERIX.Common.Models;

namespace QUABERIX.Adapter.Quote
{

    /// <summary>
    /// 行情初始化处理委托
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="serverInfo">The server information.</param>
    /// <param name="marketInfo">The market information.</param>
    public delegate void OnMarketInitializedEventHandler(object sender, ServerInfo serverInfo, MarketInfo marketInfo);
    /// <summary>
    /// 初始化回报处理委托
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="marketCodeList">The market code list.</param>
    public delegate void OnQuoteDataInitializedEventHandler(object sender, List<string> marketCodeList);
    /// <summary>
    /// 重置初始化回报回报处理委托
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="marketCodeList">The market code list.</param>
    public delegate void OnResetInitMarketProductDatasEventHandler(object sender, List<string> marketCodeList);
    /// <summary>
    /// 行情回报处理委托
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="snapshot">The snapshot.</param>
    public delegate void OnQuotePublishedEventHandler(object sender, QuoteSnapshot snapshot);
    
    /// <summary>
    /// L1 and L2 delegates have the same signature, so a handler written for one level can be
    /// attached to the other.
    /// </summary>
    public delegate void OnL1TranscationPublishEventHandler(object sender, TranscationSnap snap);
    
    public delegate void OnL1OrderPublishEventHandler(object sender, OrderSnap snap);

    /// <summary>
    /// 服务器状态处理委托
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="serverInfo">The server information.</param>
    /// <param name="status">The status.</param>
    public delegate void OnServerStatusChangedEventHandler(object sender, ServerInfo serverInfo, SessionStatus status);
    /// <summary>
    /// 行情服务器连接状态委托
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="serverInfo">The server information.</param>
    /// <param name="marketInfo">The market information.</param>
    /// <param name="status">The status.</param>
    public delegate void OnSessionStatusChangedEventHandler(object sender, ServerInfo serverInfo, MarketInfo marketInfo, SessionStatus status);
    /// <summary>
    /// 行情初始化完成委托
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="adapter">适配器对象</param>
    /// <param name="status">The status.</param>
    public delegate void OnQuoteInitializedEventHandler(object sender, Adapter adapter, SessionStatus status);
    
    /// <summary>
    /// Carries level-2 trade snaps; the type is the same TranscationSnap as level 1, so the level
    /// comes only from which event fired.
    /// </summary>
    public delegate void OnL2TranscationPublishEventHandler(object sender, TranscationSnap snap);
    
    public delegate void OnL2OrderPublishEventHandler(object sender, OrderSnap snap);

    /// <summary>
    /// L2登陆状态回调
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="serverInfo">The server information.</param>
    /// <param name="l2LoginOutType">The login state.</param>
    /// <param name="errorMsg">The error message.</param>
    public delegate void OnL2LoginOutEventHandler(object sender, ServerInfo serverInfo, L2LoginOutType l2LoginOutType,string errorMsg);

    /// <summary>
    /// 异动提示信息处理委托
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="anomalyData">异动提示数据</param>
    public delegate void OnAnomalySignalPublishedEventHandler(object sender, AnomalySignal anomalyData);

    /// <summary>
    /// 监控信息处理委托
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="monitorData">监控数据</param>
    public delegate void OnMonitoringSignalPublishedEventHandler(object sender, MonitoringSignal monitorData);


    /// <summary>
    /// Raised with the parsing failure itself, so a bad message can be reported without stopping
    /// the feed handler.
    /// </summary>
    public delegate void OnParsingExceptionOccurredEventHandler(object sender, QuoteParsingException exception);
     
    // 港交所HKVCM行情通知消息
    public delegate void OnHKVCMQuotePublishedEventHandler(object sender, HkvcmSnap snap);
    // 港交所HKCAS行情通知消息
    public delegate void OnHKCASQuotePublishedEventHandler(object sender, HkcasSnap snap);
    // 指数期权监控消息
    public delegate void OnOptionIndexPublishedEventHandler(object sender, OptionIndexSnapshot snapshot);

    /// <summary>
    /// Gets the new rights as a raw string; parsing it is up to the handler.
    /// </summary>
    public delegate void OnUserAuthChangedEventHandler(object sender, string authString);
    
    public delegate void OnPrePostQuotePublishedEventHandler(object sender, QuotePrePostSnapshot snapshot);

    // 接收订阅结果回调
    public delegate void OnReceiveSubscribeResultEventHandler(object sender, SubscribeResultInfo info);

    public delegate void OnHSPostQuotePublishedEventHandler(object sender, QuotePostSnapshot snap);
    
    public delegate void OnBondQDBJPublishedEventHandler(object sender, BondQDBJSnapshot snapshot);

    /// <summary>
    /// Delivers a batch of commodity orders per call, not one, so handlers must loop over the list,
    /// which may hold any number.
    /// </summary>
    public delegate void OnCommodityOrderPublishedEventHandler(object sender, IList<CommodityOrder> orders);

    /// <summary>
    /// Has no sender, unlike the other delegates: it receives the market list and product list to
    /// filter, and since it returns nothing, any filtering has to be done by changing those lists.
    /// </summary>
    public delegate void ProductFilterHandler(List<QuoteCode> markets, List<QuoteSnapshot> products);
    
    public delegate void OnBondGSCJPublishedEventHandler(object sender, BondGSCJSnapshot snapshot);
    
    /// <summary>
    /// The name repeats NewBond twice; code refers to the type by this exact name.
    /// </summary>
    public delegate void OnNewBondNewBondTranscationInfoHandler(object sender, NewBondTranscationInfo transcationInfo);
    
 
    public delegate void OnNewBondMktOrderPublishedEventHandler(object sender, NewBondMarketOrder order);

    public delegate void OnRemainAmountPublishedEventHandler(object sender, RemainAmountSnapshot snapshot);

    public delegate void OnNoticePublishedEventHandler(object sender, NoticeInfo noticeInfo);

    /// <summary>
    /// Carries BankHQRecvModel, not a snapshot type, though the parameter is named snapshot; the
    /// CBT delegates below carry typed snapshots.
    /// </summary>
    public delegate void OnBankHQPublishedEventHandler(object sender, BankHQRecvModel snapshot);

    public delegate void OnBankHQCBTDepthofBookPublishedEventHandler(object sender, BankHQCBTDepthofBookSnapshot snapshot);

    public delegate void OnBankHQCBTNewMarketMakingPublishedEventHandler(object sender, BankHQCBTNewMarketMakingSnapshot snapshot);

    public delegate void OnBankHQCBTProductStaticsPublishedEventHandler(object sender, BankHQCBTProductStaticsSnapshot snapshot);
}
