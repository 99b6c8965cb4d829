/*
 * Routes callbacks from the SDK sessions into adapter state and events. OnSessionReceived switches
 * on a message's function ID: authentication and commit events start market initialization or move
 * markets between Level-1 and Level-2 sessions, and push messages are parsed into snapshots, tick
 * records, order queues, signals and notices that are queued or raised. The lifecycle handlers
 * (start, close, error, core, timeout) find the session's ServerInfo by address, update connection
 * flags on the server and its exchanges, and raise status events. The state they share is
 * sessionsByMarket, which maps a market code (Mic) to the session serving it, with backupSession
 * as the Level-1 fallback and level2Session as the remembered Level-2 session. Start, core and
 * error handling end in invokeRaiseOnQuoteInitialized, which announces initialization once all
 * servers report connected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Collections.Concurrent;

using QUABERIX.Common.Models;
using QUABERIX.Common.Models.Common;
using QUABERIX.Adapter.Quote;
using HSUCF.Log;
using Alnonex.H5.SDK;
using QUABERIX.QuoteAdapter.H5SdkImpl.Common;
using Amib.Threading;
using QUABERIX.QuoteAdapter.H5SdkImpl.AnomalySignalCommon;
using QUABERIX.QuoteAdapter.H5SdkImpl.MonitoringSignalCommon;

namespace QUABERIX.QuoteAdapter.H5SdkImpl
{
    // Sdk实现类
    public partial class SdkQuoteAdapter : VirtualQuoteBase 
    {
        #region  提供给调用库的回调函数
        /// <summary>
        /// Handler for every message a session receives, the one detached from OnReceivedEvent
        /// below. Function IDs with no case fall straight through to disposal of the message. Cases
        /// that rethrow, and the early return under PROC_COMMIT, leave before that disposal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnSessionReceived(ISession c, IHsCommMessage m)
        {
            switch (m.FunctionID)
            {
                #region "startEvent处理"
                // Authentication change: the body is parsed with the sec-type server-info parser
                // and market initialization starts from it. Failures are logged at Debug level and
                // rethrown to the session that called in.
                case (uint)EventType.AUTHCHANGE:
                    {
                        try
                        {
                            ServerInfo serverInfo = m.GetBody().ParseToSecTypeServerInfo();
                            this.StartInitializeMarkets(serverInfo);
                        }
                        catch (Exception ex)
                        {
                            QuoteAdapterLogger.Logger.LogException(ex, "处理认证状态事件异常...", HSLogLevel.Debug);
                            throw;
                        }
                    }
                    break;
                // SDK ready commit takes the same initialization path, but the body is read with
                // the plain ParseToServerInfo parser.
                case (uint)E_SDK_READY.SDK_READY_COMMIT:
                    {
                        try
                        {
                            ServerInfo serverInfo = m.GetBody().ParseToServerInfo();
                            this.StartInitializeMarkets(serverInfo);
                        }
                        catch (Exception ex)
                        {
                            QuoteAdapterLogger.Logger.LogException(ex, "处理SDK_READY_COMMIT事件异常...", HSLogLevel.Debug);
                            throw;
                        }
                    }
                    break;
                case (uint)EventType.AUTHUSER:
                    {
                        try
                        {
                            // On a Level-2 session this event is handled as a kick-off. Each
                            // market routed to c goes back to backupSession, all six handlers are
                            // detached so later events from c no longer reach this adapter, and c
                            // is disconnected and kept as level2Session. An L2 logout of type
                            // KickOff is then raised. On any other session only the
                            // user-auth-changed event is raised.
                            if (c.QuoteLevelTag == (int)ConnectType.Level2)
                            {
                                // Selects the map entries whose session equals c, so only markets
                                // served by the kicked session are routed back to Level 1.
                                var ret = sessionsByMarket.Where(p => c.Equals(p.Value));
                                if (ret != null)
                                {
                                    foreach (var item in ret)
                                    {
                                        sessionsByMarket[item.Key] = backupSession;  // 恢复实例直接到级别1。其余的服务器通知来进行切换
                                    }
                                }

                                // Handlers are detached before Disconnect, so the close and error
                                // callbacks that the disconnect may fire are not handled here.
                                c.OnStartEvent -= OnSessionStart;
                                c.OnCloseEvent -= OnSessionClose;
                                c.OnErrorEvent -= OnSessionError;
                                c.OnCoreEvent -= OnSessionCore;
                                c.OnReceivedEvent -= OnSessionReceived;
                                c.OnRequestTimeOutEvent -= OnSessionRequestTimeOut;

                                c.Disconnect();

                                // Remembering c lets PROC_COMMIT handling run, since it returns
                                // while level2Session is null. It also lets UpdateConnectedStatus
                                // route markets back to this same session reference.
                                this.level2Session = c;

                                // Invoke Level2 Disconnect Event
                                ServerInfo serverInfo = this.FindServerInfo(c);
                                // FindServerInfo returns null when c's address matches no
                                // configured server, and that null is passed to the logout event
                                // as is.
                                this.RaiseOnL2LoginOut(this, serverInfo, L2LoginOutType.KickOff, string.Empty);
                            }
                            else
                            {
                                m.GetBody().GetItem((int)AuthResultEventKeys.errorNo).GetString(0);
                                this.RaiseOnUserAuthChanged(this, "用户认证状态已变更");
                            }
                        }
                        catch (Exception ex)
                        {
                            QuoteAdapterLogger.Logger.LogException(ex, "处理用户认证事件异常...", HSLogLevel.Debug);
                            throw;
                        }
                    }
                    break;
                // Commit applies the same Level-2 kick-off steps as the AUTHUSER branch, with no
                // try/catch, so a failure reaches the session directly. On a Level-1 session this
                // event does nothing.
                case (uint)EventType.COMMIT:
                    {
                        if (c.QuoteLevelTag == (int)ConnectType.Level2)
                        {
                            var ret = sessionsByMarket.Where(p => c.Equals(p.Value));
                            if (ret != null)
                            {
                                foreach (var item in ret)
                                {
                                    sessionsByMarket[item.Key] = backupSession;  // 恢复实例直接到级别1。其余的服务器通知来进行切换
                                }
                            }

                            // 先取消绑定到H5SDK的原版事件
                            c.OnStartEvent -= OnSessionStart;
                            c.OnCloseEvent -= OnSessionClose;
                            c.OnErrorEvent -= OnSessionError;
                            c.OnCoreEvent -= OnSessionCore;
                            c.OnReceivedEvent -= OnSessionReceived;
                            c.OnRequestTimeOutEvent -= OnSessionRequestTimeOut;

                            c.Disconnect();

                            this.level2Session = c;

                            // Invoke Level2 Disconnect Event
                            ServerInfo serverInfo = this.FindServerInfo(c);
                            this.RaiseOnL2LoginOut(this, serverInfo, L2LoginOutType.KickOff, string.Empty);
                        }
                    }
                    break;
                // Per-market commit results for the Level-2 session. Nothing runs until a Level-2
                // session has been recorded, and only for messages arriving on a Level-2 session.
                // The early return also skips the disposal after the switch.
                case (uint)EventType.PROC_COMMIT:
                    try
                    {
                        if (level2Session == null || c.QuoteLevelTag != (int)ConnectType.Level2)
                        {
                            return;
                        }

                        // Each record carries a market code (privId) and an update tag. Markets
                        // that have no entry in sessionsByMarket are ignored.
                        IGroup group = m.GetBody().GetGroup((int)EventGroupKeys.LIST_EVENT_ALL_CONTENT);
                        if (group != null)
                        {
                            for (int i = 0; i < group.RecordCount; i++)
                            {
                                IRecord record = group.GetRecord(i);
                                string priv_id = record.GetItem((int)EventSubscribeKeys.privId).GetString(0);
                                int update_success_tag = (int)record.GetItem((int)EventSubscribeKeys.UpdateSuccessTag).GetInt32(0);
                                if (sessionsByMarket.ContainsKey(priv_id))
                                {
                                    // Starts as an empty list so the subscribe calls below are
                                    // still valid when CachedData is null. Otherwise it holds the
                                    // codes already subscribed in that market.
                                    IList<QuoteCode> marketInfoListL2 = new List<QuoteCode>();
                                    if (CachedData != null)
                                    {
                                        marketInfoListL2 = CachedData.GetAlreadyExistSubscribe(new MarketInfo { Mic = priv_id });
                                    }

                                    // Commit success moves a market that c currently serves back
                                    // to backupSession. The cancel, the switch and the re-add run
                                    // in that order, so the codes are unsubscribed before the
                                    // market changes session and subscribed again after.
                                    if (update_success_tag == (int)CommitEventKeys.CommitSuccessTag)
                                    {
                                        if (sessionsByMarket[priv_id] == c)
                                        {
                                            this.Subscribe(marketInfoListL2, null, SubscribeType.Cancel);
                                            sessionsByMarket[priv_id] = backupSession;
                                            this.Subscribe(marketInfoListL2, null, SubscribeType.Add);

                                            ServerInfo itemServerinfo = FindServerInfo(c);
                                            if (itemServerinfo != null)
                                            {
                                                this.RaiseOnServerStatusChanged(this, itemServerinfo, SessionStatus.Successed);
                                            }
                                        }
                                    }
                                    else if (update_success_tag == (int)CommitEventKeys.CommitSuccessEffectivedTag)
                                    {
                                        if (sessionsByMarket[priv_id].QuoteLevelTag == (int)ConnectType.Level1)
                                        {
                                            this.Subscribe(marketInfoListL2, null, SubscribeType.Cancel);
                                            sessionsByMarket[priv_id] = c;
                                            this.Subscribe(marketInfoListL2, null, SubscribeType.Add);

                                            ServerInfo itemServerinfo = FindServerInfo(c);
                                            if (itemServerinfo != null)
                                            {
                                                this.RaiseOnServerStatusChanged(this, itemServerinfo, SessionStatus.Successed);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors here are logged and not rethrown, so one bad record stops the
                        // rest of the group but the message is still disposed.
                        QuoteAdapterLogger.Logger.LogException(ex);
                    }
                    break;
                #endregion

                #region "S-ProdRecv"
                // Snapshot push is dropped entirely while the adapter is not connected.
                case (uint)NotifyType.TYPE_NOTIFY://3001:
                    if (!this.isConnected)
                    {
                        break;
                    }

                    QuoteSnapshot tempSnapshot;
                    try
                    {
                        var group = m.GetBody().GetGroup((int)GRouperKeys.ProdCodeGroup);
                        if (group != null)
                        {
                            for (int i = 0; i < group.RecordCount; i++)
                            {
                                // Each record is parsed with the current parseMode. When
                                // IsCloneSnapshot is true, the result of Clone() is queued in
                                // place of the parsed object.
                                tempSnapshot = group.GetRecord(i).ParseToProduct(parseMode);
                                if (this.IsCloneSnapshot())
                                {
                                    tempSnapshot = tempSnapshot.Clone();
                                }
                                // quoteSnapshotQueue is the hand-off point; the snapshots are
                                // consumed by code reading that queue, not in this callback.
                                quoteSnapshotQueue.Add(tempSnapshot);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        QuoteAdapterLogger.Logger.LogException(ex);
                    }
                    break;
                #endregion

                #region "Order-Deal-Notice" 
                // Same quote interface, via message receiving processing, unify into one Thread Callback
                case (uint)NotifyType._O_E_RECV_DEAL://3003:
                // Level-2 and Level-1 tick-by-tick deals share this handling. The group is read
                // from the message itself rather than from GetBody(), and this case has no
                // try/catch.
                case (uint)NotifyType._T_E_RECV_DEAL://3015:
                    {
                        #region 处理逐笔数据

                        var group = m.GetGroup((int)GRouperKeys.ProdCodeGroup);
                        if (group == null)
                        {
                            break;
                        }

                        for (var i = 0; i < group.RecordCount; i++)
                        {
                            // Every record is queued raw; parsing happens in the worker that
                            // drains recordQueue.
                            var record = group.GetRecord(i);

                            // 将消息加入缓存队列
                            this.recordQueue.Enqueue(record);

                            // 开启数据处理线程，并发送给回调事件   
                            if (!this.isPushEnabled)
                            {
                                // The flag is set before the work item is queued, so other callers
                                // that check it during the wait see push as enabled and do not
                                // queue another worker.
                                this.isPushEnabled = true;

                                // Result waits for HandleSnapTimerCallback to finish on
                                // parseThreadPool, and its returned bool becomes the new flag. A
                                // false return lets the next deal record start the worker again.
                                this.isPushEnabled = this.parseThreadPool.QueueWorkItem<bool>(this.HandleSnapTimerCallback, WorkItemPriority.Normal).Result;
                            }
                        }
                        
                        #endregion

                    }
                    break;
                #endregion

                #region "Com-Recv"
                // Order queue push for Level-2 and Level-1. Only the first product record is read,
                // and its nested order group supplies the orders.
                case (uint)NotifyType._O_E_RECV_COMMON://3004:
                case (uint)NotifyType._T_E_RECV_COMMON://3016:
                    try
                    {
                        var group = m.GetBody().GetGroup((int)GRouperKeys.ProdCodeGroup);
                        if (group != null)
                        {
                            var firstItem = group.GetRecord(0);
                            var groupItems = firstItem?.GetGroup((int)GRouperKeys.OrderGroup);
                            if (groupItems == null)
                            {
                                break;
                            }

                            // The market and code of that record key both the new OrderSnap and
                            // the cached snapshot lookup.
                            var marketStrCode = firstItem.GetItem((int)EventSubscribeKeys.marketStrCode).GetString(0);
                            var codeTable = firstItem.GetItem((int)EventSubscribeKeys.codeTable).GetString(0);
                            var oldOrderSnap = new OrderSnap(marketStrCode, codeTable);

                            // The cached snapshot supplies the price scale and shares per hand
                            // that ParseOrder uses to scale each order. If any step throws, the
                            // empty catch below discards it and nothing is published.
                            var oldQuoteSnapshot = this.CachedData.GetQuoteSnapshot(codeTable, marketStrCode);
                            int oldPriceScale = oldQuoteSnapshot.MarketInfo.PriceScale;
                            var oldSharesPerHand = oldQuoteSnapshot.SharesPerHand;

                            for (int i = 0; i < groupItems.RecordCount; i++)
                            {
                                oldOrderSnap.Orders.Add(this.ParseOrder(groupItems.GetRecord(i), oldPriceScale, oldSharesPerHand));
                            }

                            // The Level-2 function ID publishes through the L2 event; the Level-1
                            // one goes to the L1 event.
                            if (m.FunctionID == (uint)NotifyType._O_E_RECV_COMMON)
                            {
                                RaiseOnL2OrderPublish(this, oldOrderSnap);
                            }
                            else
                            {
                                RaiseOnL1OrderPublish(this, oldOrderSnap);
                            }

                        }
                    }
                    catch (Exception)
                    {
                    }
                    break;
                #endregion

                #region "20200725调整 EMC-Recv"
                // Anomaly signals: each record is parsed and raised through the AnomalySignal
                // service, and the group is disposed after the loop. There is no try/catch here.
                case (uint)U_FUNCTION_ID.RecFromUFParse://12005://
                    {
                        var group = m.GetGroup((int)GRouperKeys.AnomalySignalGroup);
                        if (group == null)
                        {
                            break;
                        }

                        AnomalySignal anomalySignal = null;
                        for (int i = 0; i < group.RecordCount; i++)
                        {
                            anomalySignal = group.GetRecord(i).ParseAnomalySignal();
                            (this.AnomalySignal as AnomalySignalService).RaiseAnomalySignalPublished(anomalySignal);
                        }

                        group.Dispose();
                        group = null;
                    }
                    break;
                #endregion

                #region "20200725调整 WarnNotify-Recv"
                // Monitoring signals are read from the same AnomalySignalGroup key as anomaly
                // signals and raised through the MonitoringSignal service.
                case (uint)U_FUNCTION_ID.SEL_WARN_NOTIFY://12010://
                    {
                        var group = m.GetGroup((int)GRouperKeys.AnomalySignalGroup);
                        if (group == null)
                        {
                            break;
                        }

                        MonitoringSignal monitoringSignal = null;
                        for (int i = 0; i < group.RecordCount; i++)
                        {
                            monitoringSignal = group.GetRecord(i).ParseMonitoringSignal();
                            (this.MonitoringSignal as MonitoringSignalService).RaiseOnMonitoringSignalPublished(monitoringSignal);
                        }

                        group.Dispose();
                        group = null;
                    }
                    break;
                #endregion

                #region "S-ReqTopicRe"
                case (uint)AccetType.ReqTopicRe:
                    {
                        #region 订阅请求回复
                        // The subscribe result is raised to listeners before any check, so they
                        // receive successes as well as failures.
                        SubscribeResultInfo subscribeResult = m.GetBody().ParseToSubscribeReceiveInfo();
                        this.RaiseOnReceiveSubscribeResult(this, subscribeResult);
                        // Leaves without logging when the request succeeded and no product reports
                        // either subscribe-failure error number. Any failure status or either
                        // error number leads to the summary, per-product and closing log lines.
                        if (subscribeResult.RequestStatus == RequestMessage.StatusEnum.Success
                            && !subscribeResult.ProdGroups.Exists(p => p.ErrorNo == (int)AdapterConstants.ErrorCatalog.H5SDK_REQUEST_CATALOG_LIST_SUBSCRIBE_FAILED)
                            && !subscribeResult.ProdGroups.Exists(p => p.ErrorNo == (int)AdapterConstants.ErrorCatalog.H5SDK_REQUEST_CATALOG_SNAP_INFO_SUBSCRIBE_FAILED))
                        {
                            break;
                        }
                        QuoteAdapterLogger.Logger.LogInfo(
                            string.Format("订阅或退订返回：RequestStatus = {0}， SubscribeType = {1}, 品种总数 = {2}",
                                          subscribeResult.RequestStatus,
                                          subscribeResult.SubscribeType,
                                          subscribeResult.ProdGroups?.Count()), "SubscribeCallBack");
                        foreach (var item in subscribeResult.ProdGroups)
                        {
                            QuoteAdapterLogger.Logger.LogInfo(
                               string.Format("SubscribeCallBack：AdapterCode = {0}, Market = {1}, 业务状态码 = {2}， 订阅类型 = {3}",
                                             item.ProdCode,
                                             item.MarketCode,
                                             item.ErrorNo,
                                             subscribeResult.SubscribeType), "SubscribeCallBack");
                        }

                        QuoteAdapterLogger.Logger.LogInfo(
                            string.Format("订阅或退订返回：RequestStatus = {0}， SubscribeType = {1}, 品种总数 = {2}",
                                          subscribeResult.RequestStatus,
                                          subscribeResult.SubscribeType,
                                          subscribeResult.ProdGroups?.Count()), "SubscribeCallBack");
                        #endregion
                    }
                    break;
                #endregion

                #region "公告"
                // Notices: every product record may hold a nested notice group, and each notice in
                // it is parsed and raised on its own.
                case (uint)U_FUNCTION_ID.SEL_ALERT://2012:
                    {
                        try
                        {
                            var group = m.GetBody().GetGroup((int)GRouperKeys.ProdCodeGroup);
                            if (group != null)
                            {
                                const int msgField = (int)EventSubscribeKeys.codeTable;
                                const int noticeField = (int)EventSubscribeKeys.NoticeGroup;
                                for (int i = 0; i < group.RecordCount; i++)
                                {
                                    var record = group.GetRecord(i);
                                    record.GetItem(msgField).GetString(0);
                                    var noticeGroup = record.GetGroup(noticeField);
                                    if (noticeGroup != null)
                                    {
                                        NoticeInfo noticeInfo = null;
                                        for (int j = 0; j < noticeGroup.RecordCount; j++)
                                        {
                                            noticeInfo = noticeGroup.GetRecord(j).ParseToNoticeInfo();
                                            this.RaiseOnNoticePublished(this, noticeInfo);
                                        }
                                    }
                                }
                                // The outer group is disposed only when the loop finishes without
                                // throwing.
                                group.Dispose();
                                group = null;
                            }
                        }
                        catch (Exception ex)
                        {
                            QuoteAdapterLogger.Logger.LogException(ex);
                        }
                    }
                    break;
                #endregion

                #region "港股快照增强推送"
                // Hong Kong pre/post snapshots are queued without the isConnected check that the
                // plain snapshot push applies.
                case (uint)E_H5PUSH_ALL_FUNCTION.H5_HKPUSH_SNAP://3017:
                    try
                    {
                        var group = m.GetBody().GetGroup((int)GRouperKeys.ProdCodeGroup);
                        if (group != null)
                        {
                            QuotePrePostSnapshot tempPrePostSnapshot;
                            for (int i = 0; i < group.RecordCount; i++)
                            {
                                tempPrePostSnapshot = group.GetRecord(i).ParseToPrePostSnapshot();
                                prePostSnapshotQueue.Add(tempPrePostSnapshot);
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        QuoteAdapterLogger.Logger.LogException(ex);
                    }
                    break;
                #endregion

                #region "港股盘中动态价格参考推送"
                // Each record is parsed into an HkvcmSnap and queued on hkvcmSnapQueue for later
                // consumption.
                case (uint)E_H5PUSH_ALL_FUNCTION.H5_HKPUSH_VCM:
                    {
                        try
                        {
                            var group = m.GetBody().GetGroup((int)GRouperKeys.ProdCodeGroup);
                            if (group != null)
                            {
                                HkvcmSnap tempgtSnap;
                                for (int i = 0; i < group.RecordCount; i++)
                                {
                                    tempgtSnap = group.GetRecord(i).ParseToHkvcmSnapshot();
                                    hkvcmSnapQueue.Add(tempgtSnap);
                                }

                            }
                        }
                        catch (Exception ex)
                        {
                            QuoteAdapterLogger.Logger.LogException(ex);
                        }
                    }
                    break;
                #endregion

                #region "港股拍卖不平衡配对推送"
                // Each record is parsed into an HkcasSnap and queued on hkcasSnapQueue, following
                // the same pattern as the VCM push.
                case (uint)E_H5PUSH_ALL_FUNCTION.H5_HKPUSH_CAS:
                    {
                        try
                        {
                            var group = m.GetBody().GetGroup((int)GRouperKeys.ProdCodeGroup);
                            if (group != null)
                            {
                                HkcasSnap tempgotSnap;
                                for (int i = 0; i < group.RecordCount; i++)
                                {
                                    tempgotSnap = group.GetRecord(i).ParseToHkcasSnapshot();
                                    hkcasSnapQueue.Add(tempgotSnap);
                                }

                            }
                        }
                        catch (Exception ex)
                        {
                            QuoteAdapterLogger.Logger.LogException(ex);
                        }
                    }
                    break;
                #endregion
            }

            // Disposes the message after the cases that reach the end of the switch. Clearing m
            // only affects the local parameter.
            if (m != null)
            {
                m.Dispose();
                m = null;
            }
        }
        #endregion
        
        #region for sdk event
        /// <summary>
        /// On timeout the server is marked not alive with status Timeout, while IsConnected still
        /// reflects whether the session is connected and logged on. Each exchange copies the
        /// status. IsInUse is true only where the market's current session is c, and only those
        /// exchanges raise a per-exchange event before the server event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnSessionRequestTimeOut(ISession c, H5SDK.ErrorCode m)
        {
            ServerInfo serverInfo = this.FindServerInfo(c);
            if (serverInfo != null)
            {
                serverInfo.IsConnected = c.Connected && c.Logon;
                serverInfo.IsAlive = false;
                serverInfo.Status = SessionStatus.Timeout;
                foreach (var item in serverInfo.Exchanges)
                {
                    item.Status = serverInfo.Status;
                    if (sessionsByMarket.ContainsKey(item.Mic))
                    {
                        bool tag = sessionsByMarket[item.Mic]?.Equals(c) ?? false;
                        item.IsInUse = tag;
                        if (tag)
                            this.RaiseOnSessionStatusChanged(this, serverInfo, item, serverInfo.Status);
                    }
                }
                this.RaiseOnServerStatusChanged(this, serverInfo, serverInfo.Status);
            }
        }

        /// <summary>
        /// Core event marks the server and every exchange Disconnected and sets IsLoginOrConnected.
        /// Per-exchange events fire only for markets served by c, and the initialization check runs
        /// last.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnSessionCore(ISession c)
        {
            ServerInfo serverInfo = this.FindServerInfo(c);
            if (serverInfo != null)
            {
                serverInfo.IsLoginOrConnected = true;
                serverInfo.IsConnected = c.Connected && c.Logon;
                serverInfo.IsAlive = false;
                serverInfo.Status = SessionStatus.Disconnected;
                foreach (var item in serverInfo.Exchanges)
                {
                    item.Status = SessionStatus.Disconnected;
                    if (sessionsByMarket.ContainsKey(item.Mic))
                    {
                        bool tag = sessionsByMarket[item.Mic]?.Equals(c) ?? false;
                        item.IsInUse = tag;
                        if (tag)
                            this.RaiseOnSessionStatusChanged(this, serverInfo, item, serverInfo.Status);
                    }
                }
                this.RaiseOnServerStatusChanged(this, serverInfo, serverInfo.Status);

                invokeRaiseOnQuoteInitialized();
            }
        }

        /// <summary>
        /// The lock on dN3tX6Vinc makes the all-connected test and the isDataReady update atomic
        /// across concurrent callbacks, so the event fires at most once while isDataReady stays
        /// true. Example: with two servers, the first start leaves one disconnected and raises
        /// nothing. The second makes All true and raises the event, and later reconnects raise
        /// nothing more. An empty ServerInfos list makes All true on the first call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void invokeRaiseOnQuoteInitialized()
        {
            lock (dN3tX6Vinc)
            {
                if (this.quoteAdapter.ServerInfos.All(p => p.IsConnected == true) && !isDataReady)
                {
                    this.isDataReady = true;
                    RaiseOnQuoteInitialized(this, this.quoteAdapter, SessionStatus.Successed);
                }
            }
        }

        /// <summary>
        /// Matches the session's first configured IP and port against each server's primary
        /// address, then against every server's BackupConnects list. Example: a session on server
        /// B's backup endpoint misses the first query and is found in the loop. The result is null
        /// when no server matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        ServerInfo FindServerInfo(ISession c)
        {
            var ip = c.Options.GetServerIp(0);
            var port = (int)c.Options.GetServerPort(0);
            ServerInfo serverInfo = this.quoteAdapter.ServerInfos.FirstOrDefault(p => p.IP == ip && p.Port == port);
            if (serverInfo == null)
            {
                foreach (var item in this.quoteAdapter.ServerInfos)
                {
                    if (item.BackupConnects?.Exists(q => q.IP == ip && q.Port == port) ?? false)
                    {
                        serverInfo = item;
                        break;
                    }
                }
            }
            return serverInfo;
        }

        /// <summary>
        /// Error marks the server Unauthorized, with per-exchange events only for markets served by
        /// c.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnSessionError(ISession c, H5SDK.ErrorCode m)
        {
            ServerInfo serverInfo = this.FindServerInfo(c);
            if (serverInfo != null)
            {
                // IsLoginOrConnected is set only when BackupConnects exists and is empty. A null
                // list makes the lifted comparison false.
                if (serverInfo.BackupConnects?.Count <= 0)
                {
                    serverInfo.IsLoginOrConnected = true;
                }
                serverInfo.IsConnected = c.Connected && c.Logon;
                serverInfo.IsAlive = false;
                serverInfo.Status = SessionStatus.Unauthorized;
                foreach (var item in serverInfo.Exchanges)
                {
                    item.Status = serverInfo.Status;
                    if (sessionsByMarket.ContainsKey(item.Mic))
                    {
                        bool tag = sessionsByMarket[item.Mic]?.Equals(c) ?? false;
                        item.IsInUse = tag;
                        if (tag)
                            this.RaiseOnSessionStatusChanged(this, serverInfo, item, serverInfo.Status);
                    }
                }

                this.RaiseOnServerStatusChanged(this, serverInfo, serverInfo.Status);

                invokeRaiseOnQuoteInitialized();
            }
        }

        /// <summary>
        /// Close clears every connection flag and the peer address.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnSessionClose(ISession c, H5SDK.ErrorCode m)
        {
            ServerInfo serverInfo = this.FindServerInfo(c);
            if (serverInfo != null)
            {
                serverInfo.IsLoginOrConnected = false;
                serverInfo.IsConnected = false;
                serverInfo.IsAlive = false;
                serverInfo.Status = SessionStatus.Disconnected;
                serverInfo.PeerIP = string.Empty;
                serverInfo.PeerPort = 0;
                foreach (var item in serverInfo.Exchanges)
                {
                    item.Status = serverInfo.Status;
                    if (sessionsByMarket.ContainsKey(item.Mic))
                    {
                        bool tag = sessionsByMarket[item.Mic]?.Equals(c) ?? false;
                        item.IsInUse = tag;
                        if (tag)
                        {
                            // Markets served by a closing Level-2 session are routed back to
                            // backupSession, and IsInUse keeps the value from before the switch.
                            // Unlike the other handlers, no per-exchange status event is raised
                            // here.
                            if (c.QuoteLevelTag == (int)ConnectType.Level2)
                            {
                                sessionsByMarket[item.Mic] = backupSession;
                            }
                        }
                    }
                }
                // Cancelling and then re-adding the server's subscriptions replays them after the
                // routing change above.
                ResubscribeForServer(serverInfo, SubscribeType.Cancel);
                ResubscribeForServer(serverInfo, SubscribeType.Add);
                this.RaiseOnServerStatusChanged(this, serverInfo, serverInfo.Status);
            }
        }

        /// <summary>
        /// Start event. For a Level-2 server the existing subscriptions are cancelled first, and
        /// UpdateConnectedStatus then decides routing. Market info is refreshed unless the start
        /// carries TimeOutReset, and a null extra counts as a full start. Subscriptions are added
        /// again, then the connected event and the initialization check run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnSessionStart(ISession c, SessionExtra m = null)
        {
            ServerInfo serverInfo = this.FindServerInfo(c);
            if (serverInfo != null && c.QuoteLevelTag == (int)ConnectType.Level2)
            {
                ResubscribeForServer(serverInfo, SubscribeType.Cancel);
            }

            UpdateConnectedStatus(c);

            if (serverInfo != null && (m == null || !m.TimeOutReset))
            {
                List<string> mics = serverInfo.Exchanges.Select(p => p.Mic).ToList();
                if (mics.Count > 0)
                    RefreshMarkets(mics);
            }

            ResubscribeForServer(serverInfo, SubscribeType.Add);
            if (serverInfo != null)
            {
                this.RaiseOnConnected(this, serverInfo, serverInfo.Status);
                invokeRaiseOnQuoteInitialized();
            }
        }

        /// <summary>
        /// Marks a matched server and its exchanges Successed and records the peer address. A
        /// Level-2 session that is not logged on changes nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void UpdateConnectedStatus(ISession c)
        {
            ServerInfo serverInfo = this.FindServerInfo(c);
            if (serverInfo != null)
            {
                if (c.QuoteLevelTag == (int)ConnectType.Level2 && !c.Logon)
                {
                    return;
                }
                serverInfo.IsLoginOrConnected = true;
                serverInfo.IsConnected = true;
                serverInfo.Status = SessionStatus.Successed;
                serverInfo.IsAlive = true;
                serverInfo.PeerIP = c.PeerIP;
                serverInfo.PeerPort = (int)c.PeerPort;
                foreach (var item in serverInfo.Exchanges)
                {
                    item.Status = serverInfo.Status;
                    if (sessionsByMarket.ContainsKey(item.Mic))
                    {
                        bool tag = sessionsByMarket[item.Mic]?.Equals(c) ?? false;
                        item.IsInUse = tag;
                        // A market not yet on c is taken over when c is the remembered
                        // level2Session.
                        if (ReferenceEquals(level2Session, c) && !tag)
                        {
                            sessionsByMarket[item.Mic] = c;
                            item.IsInUse = true;
                            tag = true;
                        }
                        // A Level-2 session keeps or gains a market only if it passes both the
                        // market-auth and the product-enabled checks. A failing market it held
                        // returns to backupSession. Example: exchange A passes both checks and is
                        // routed to c; exchange B fails the product check while on c and goes back
                        // to backup.
                        if (c.QuoteLevelTag == (int)ConnectType.Level2)
                        {
                            bool isSecurityCheck = HasMarketAuth(c, item.Mic);
                            bool isCommitCheck = CheckProductEnabled(c, item.Mic);
                            if (!isSecurityCheck || !isCommitCheck)
                            {
                                if (tag)
                                    sessionsByMarket[item.Mic] = backupSession;
                            }
                            else
                            {
                                sessionsByMarket[item.Mic] = c;
                            }
                        }
                        // Per-exchange events are raised only when the market was already on c or
                        // was taken over as level2Session; the assignment in the checks above does
                        // not update tag.
                        if (tag)
                            this.RaiseOnSessionStatusChanged(this, serverInfo, item, serverInfo.Status);
                    }
                }
                this.RaiseOnServerStatusChanged(this, serverInfo, serverInfo.Status);
            }
        }

        /// <summary>
        /// Reloads each registered market and compares its CRC before and after. A changed CRC
        /// starts SubscribeAllMarkets for that market on a background task. Markets with no cached
        /// info are skipped, and an unchanged CRC triggers nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void RefreshMarkets(List<string> mics)
        {
            foreach (var mic in mics)
            {
                // 由于级别1或者级别2在注册市场后需要对每个服务回去订阅，此处需要确保订阅市场是已经注册好的、
                if (CachedData.GetMarketInfo(mic) != null)
                {
                    long oldcrc = CachedData.GetMarketCRC(mic);
                    LoadMarketInfo(mic);
                    long newcrc = CachedData.GetMarketCRC(mic);
                    if (newcrc != oldcrc)
                    {
                        Task.Factory.StartNew(() => { SubscribeAllMarkets(mic); });
                    }
                }
            }
        }

        #endregion
    }

}
