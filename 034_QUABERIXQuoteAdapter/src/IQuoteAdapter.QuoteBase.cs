/*
 * Defines the event delegate types for quote data initialization, server status, session status
 * and published snapshots, plus IQuoteBase, the contract for quote queries, subscriptions and
 * server control. Queries name a product by a product code plus a market code, or by QuoteCode
 * values. They return their data and also accept an optional callback typed to receive the same
 * result.
 */
using System;
using System.Collections.Generic;
using QUABERIX.QuoteCommon;

namespace QUABERIX.QuoteAdapter
{
    #region Events
    /// <summary>
    /// 行情数据已初始化
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="marketCodeList">各交易所市场ID</param>
    public delegate void OnQuoteDataInitializedEventHandler(object sender, List<string> marketCodeList);
    /// <summary>
    /// 服务器状态变更
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="serverInfo"></param>
    public delegate void OnServerStatusChangedEventHandler(object sender, ServerInfo serverInfo);
    /// <summary>
    /// 会话状态变更
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="serverInfo"></param>
    /// <param name="status"></param>
    public delegate void OnSessionStatusChangedEventHandler(object sender, ServerInfo serverInfo, SessionStatus status);
    /// <summary>
    /// 行情发布事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="snapshot"></param>
    public delegate void OnQuotePublishedEventHandler(object sender, QuoteSnapshot snapshot);
    #endregion

    public interface IQuoteBase
    {
        #region K线类
        /// <summary>
        /// With all defaults this asks for 200 daily bars, searching backward from date and time 0
        /// with ForWard right-recovery. The callback's two strings match the product and market
        /// code pair.
        /// </summary>
        IList<KLineInfo> GetKLineByOffset(string prodCode, string marketCode, KLinePeriod period = KLinePeriod.Day, int date = 0,
            int time = 0, int count = 200, SearchDirection direction = SearchDirection.Backward, RightRecoveryMode mode = RightRecoveryMode.ForWard, Action<string, string, IList<KLineInfo>> callback = null);
        /// <summary>
        /// The default right-recovery mode here is BackWard, the opposite of GetKLineByOffset, so
        /// the two calls use different modes unless mode is passed.
        /// </summary>
        IList<KLineInfo> GetKLineByRange(string prodCode, string marketCode, int startDate, int endDate, KLinePeriod period = KLinePeriod.Day, RightRecoveryMode mode = RightRecoveryMode.BackWard, Action<string, string, IList<KLineInfo>> callback = null);
        #endregion

        #region 分时类
        IList<TrendInfo> GetTrend(string prodCode, string marketCode, int date = 0, int dateOffset = 0, int minTime = 0, Action<string, string, IList<TrendInfo>> callback = null);
        IList<TrendInfo> GetTrendDay5(string prodCode, string marketCode, Action<string, string, IList<TrendInfo>> callback = null);
        #endregion

        #region Tick类
        IList<TickInfo> GetTick(string prodCode, string marketCode, int date = 0, int startIndex = 0, SearchDirection direction = SearchDirection.Backward, int count = 0, Action<string, string, IList<TickInfo>> callback = null);
        /// <summary>
        /// The default of -1 for endMin differs from the 0 default of startMin and count.
        /// </summary>
        IList<TickInfo> GetTickByMin(string prodCode, string marketCode, int date = 0, int startMin = 0, int endMin = -1, int count = 0, Action<string, string, IList<TickInfo>> callback = null);
        #endregion

        #region 事件订阅类
        /// <summary>
        /// Both events pass the sender first. OnPublished passes a QuoteSnapshot, and
        /// OnSessionStatusChanged passes the ServerInfo and its SessionStatus.
        /// </summary>
        event OnQuotePublishedEventHandler OnPublished;
        event OnSessionStatusChangedEventHandler OnSessionStatusChanged;
        #endregion

        #region 快照行情类
        QuoteSnapshot GetSnapshot(string prodCode, string marketCode, IList<string> returnFieldNames = null, Action<QuoteSnapshot> callback = null);
        /// <summary>
        /// This batch form takes QuoteCode keys instead of two strings, and its callback receives
        /// the whole list rather than one snapshot.
        /// </summary>
        IList<QuoteSnapshot> GetSnapshot(IList<QuoteCode> productKeys, IList<string> returnFieldNames = null, Action<IList<QuoteSnapshot>> callback = null);
        IList<QuoteSnapshot> GetKeyboradWizard(string searchCode,int maxValue = 20, IList<string> filterTypeCodes = null);

        /// <summary>
        /// Paging uses startIndex and count, so with all defaults it returns the first 100 entries
        /// in descending order of sortFieldName.
        /// </summary>
        IList<QuoteSnapshot> Sort(string prodCode, string marketCode, string sortFieldName, int startIndex = 0,
            int count = 100, SortType sortType = SortType.Descend, IList<string> returnFieldNames = null,
            Action<string, string, IList<QuoteSnapshot>> callback = null);

        /// <summary>
        /// Unlike in Sort, returnFieldNames has no default here, since a required parameter must
        /// come before the optional paging parameters.
        /// </summary>
        IList<QuoteSnapshot> GetSortGroup(IList<QuoteCode> prodGrp, IList<string> typeGrp, string sortFieldName,
            IList<string> returnFieldNames, int startIndex = 0, int count = 100, SortType sortType = SortType.Descend,
            Action<IList<QuoteSnapshot>> callback = null);
        #endregion

        #region 产品信息类
        IList<MarketInfo> GetMarketList(string marketCode);
        IList<QuoteSnapshot> GetProductList(QuoteCode quoteCode);
        /// <summary>
        /// This overload takes a concrete List rather than IList, so an argument typed as IList
        /// binds to neither GetProductList overload.
        /// </summary>
        IList<QuoteSnapshot> GetProductList(List<QuoteCode> quoteCodes);
        IList<MarketInfo> GetBelongBlock(string prodCode, string marketCode);
        IList<ExRightsInfo> GetExRights(string prodCode, string marketCode);
        #endregion

        #region 行情订阅类
        /// <summary>
        /// Subscriptions are tied to targetObj. CancelSubscribe can remove them by target alone or
        /// by target plus a product key.
        /// </summary>
        void Subscribe(string prodCode, string marketCode, object targetObj, SubscribeType subType = SubscribeType.Ordinary);
        void Subscribe(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Ordinary);
        void Subscribe(IList<QuoteCode> productKeys, object targetObj, SubscribeType subType = SubscribeType.Ordinary);
        void CancelSubscribe(object targetObj);
        void CancelSubscribe(string prodCode, string marketCode, object targetObj);
        void CancelSubscribe(QuoteCode productKey, object targetObj);
        void CancelSubscribe(IList<QuoteCode> productKeys, object targetObj);
        #endregion

        #region 系统相关
        IList<ServerInfo> ConnectedServers { get; }
        /// <summary>
        /// 切换服务器
        /// </summary>
        /// <param name="server">目标服务器</param>
        /// <param name="originalServer">原服务器</param>
        /// <returns>是否成功</returns>
        bool ServerSwitch(ServerInfo server, ServerInfo originalServer = null);
        /// <summary>
        /// 测试服务器
        /// </summary>
        /// <param name="server"></param>
        /// <param name="callback">测试结果回调</param>
        void ServerTest(ref ServerInfo server, Action<int, ServerInfo> callback = null);
        /// <summary>
        /// The list is passed by ref, as the single-server overload passes its ServerInfo. The
        /// callback receives an int and a ServerInfo.
        /// </summary>
        void ServerTest(ref List<ServerInfo> servers, Action<int, ServerInfo> callback = null);
        #endregion

        #region 初始化
        void Init(AdapterConfig config, QuoteData quoteData, int timeout = 10);
        #endregion
    }
}
