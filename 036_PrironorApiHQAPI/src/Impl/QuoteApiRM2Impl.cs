/*
 * Adapts a T2 communication connection to the QuoteApi contract for market-data subscription. The
 * constructor copies the server parameters into a UfxServerConfig and starts a background task
 * that asks T2Factory for a communication helper, building a SubscriberHelper once that helper
 * reports it is connected. Connect and disconnect notifications from the helper are re-raised as
 * OnConnected and OnDisconnected. handleSubscriber turns a subscription handle into a subscribe
 * response and records it in _handleMap, and cancellation looks handles up there to release them.
 * commHelper and subscriberHelper are only assigned by the background task, so they can still be
 * null right after construction.
 */
using Prironor.Api.HQAPI.Api;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using static Prironor.DataModel.Common.ConstDefine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Prironor.Api.HQAPI.Impl
{
    public class QuoteApiRM2Impl : QuoteApi
    {
        /// <summary>
        /// Assigned from T2Factory on the background task and stays null until that task reaches
        /// it.
        /// </summary>
        private CommunicationHelper commHelper;
        /// <summary>
        /// Created only when commHelper reports it is connected; while this is null, cancellation
        /// logs and does nothing.
        /// </summary>
        private SubscriberHelper subscriberHelper;
        private string localT2Name;

        public override event Action<ConnectStatus> OnConnected;
        public override event Action<ConnectStatus> OnDisconnected;
        public override event Action<RspInfoField, bool> OnRspDepthMarketDataSubscribe;
        public override event Action<RspInfoField, bool> OnRspDepthMarketDataCancel;
        public override event Action<RspQryHQSnapshot> OnRtnDepthMarketData;

        /// <summary>
        /// Maps instrument ID to a positive subscription handle; the first handle stored for an ID
        /// is kept, and the entry is removed when a cancel is attempted.
        /// </summary>
        private readonly ConcurrentDictionary<string, int> _handleMap = new ConcurrentDictionary<string, int>();

        public QuoteApiRM2Impl(ServerConfig server)
        {
            UfxServerConfig usc = new UfxServerConfig();
            foreach (var p in server.Params)
            {
                usc.AddParams(p.Key, p.Value);
            }

            // Connecting runs on a separate task so the constructor returns at once instead of
            // blocking through retries and sleeps.
            Task.Factory.StartNew(() =>
            {
                // Up to three attempts, 3000 ms apart; if all three fail the loop ends and the
                // fields may stay null or hold a disconnected helper.
                for (int i = 0; i < 3; i++)
                {
                    localT2Name = string.Format("QuoteApiRM2Impl_{0}", usc.ServerKey);
                    NLogger.LogSysDebug("QuoteApiRM2Impl localT2Name > " + localT2Name, "");
                    commHelper = T2Factory.Instance().GetT2Comm(localT2Name, usc);
                    if (commHelper != null && commHelper.IsConnected())
                    {
                        subscriberHelper = new SubscriberHelper(commHelper);
                        subscriberHelper.InitSubscriber(commHelper.GetT2Name());
                    }
                    else
                    {
                        NLogger.LogSysDebug("-------------------ERROR-------------------", "QuoteApiRM2Impl-ctor t2 error");
                    }

                    if (commHelper != null)
                    {
                        // Removing each handler before adding it keeps it attached once if the
                        // factory hands back the same helper instance on a later attempt.
                        commHelper.OnT2Connect -= commHelper_OnT2Connect;
                        commHelper.OnT2Connect += commHelper_OnT2Connect;
                        commHelper.OnT2Disconnected -= commHelper_OnT2Disconnected;
                        commHelper.OnT2Disconnected += commHelper_OnT2Disconnected;
                    }
                    // Another attempt is made unless there is a helper, it is connected and a
                    // subscriber exists.
                    if (commHelper == null || !commHelper.IsConnected() || subscriberHelper == null)
                    {
                        Thread.Sleep(3000);
                        continue;
                    }
                    break;
                }
            });
        }

        private void commHelper_OnT2Connect()
        {
            NLogger.LogSysInfo(HQEventType.Connect, "QuoteApiRM2Impl");
            // Passing api = this lets a listener shared by several APIs tell which one connected.
            OnConnected?.Invoke(new ConnectStatus { api = this, ApiStatus = ApiStatus.Connected, SysEffect = SystemEffect.None });
        }

        private void commHelper_OnT2Disconnected(int err)
        {
            NLogger.LogSysInfo(HQEventType.DisConnect, "QuoteApiRM2Impl");
            OnDisconnected?.Invoke(new ConnectStatus { api = this, ApiStatus = ApiStatus.Disconnected, SysEffect = SystemEffect.None });
        }

        /// <summary>
        /// A positive handle means success: for example handle 17 for "600000" is stored and a
        /// response with ErrorNo 0 is raised. A zero or negative handle becomes ErrorNo, with the
        /// helper's last error text.
        /// </summary>
        private void handleSubscriber(int subHandle, string instID)
        {
            if (subHandle > 0)
            {
                // A repeated subscribe keeps the handle already stored but still raises a success
                // response.
                if (!_handleMap.ContainsKey(instID))
                {
                    _handleMap.TryAdd(instID, subHandle);
                    NLogger.LogSysDebug($"QuoteApiRM2Impl add handle: {subHandle} instID: {instID}", "ReqSubscribe");
                }
                OnRspDepthMarketDataSubscribe?.Invoke(
                    new RspInfoField
                    {
                        ErrorNo = 0,
                        ErrorInfo = "",
                        InstrumentID = instID
                    }, true);
            }
            else
            {
                NLogger.LogSysDebug($"QuoteApiRM2Impl m_SubscribeQueue subHandle: {subHandle} instID: {instID} Msg[{commHelper.GetMCLastErrorMsg()}]", "ReqSubscribe");
                OnRspDepthMarketDataSubscribe?.Invoke(
                        new RspInfoField
                        {
                            ErrorNo = subHandle,
                            ErrorInfo = commHelper.GetMCLastErrorMsg(),
                            InstrumentID = instID
                        }, true);
            }
        }

        /// <summary>
        /// Returns -1 for a null or empty list and 0 otherwise, whatever each cancel's outcome;
        /// per-instrument results arrive through OnRspDepthMarketDataCancel.
        /// </summary>
        public override int ReqDepthMarketDataCancel(List<ReqDepthMarketDataField> pReqDepthMarketDataCancel)
        {
            if (pReqDepthMarketDataCancel == null || pReqDepthMarketDataCancel.Count == 0)
            {
                return -1;
            }

            foreach (var item in pReqDepthMarketDataCancel)
            {
                UnsubscribeInstr(item.InstrumentID);
            }
            return 0;
        }

        /// <summary>
        /// An instrument with no stored handle is skipped with no callback.
        /// </summary>
        private void UnsubscribeInstr(string strInstCode)
        {
            if (subscriberHelper == null)
            {
                NLogger.LogSysDebug("subscriberHelper is null", "cancelSubscriber");
                return;
            }
            if (_handleMap.ContainsKey(strInstCode))
            {
                int handle;
                // TryRemove can fail if another thread removed the entry after ContainsKey; then a
                // response with ErrorNo 0 and a text message is raised. The entry is removed
                // before cancelling, so a failed cancel leaves no mapping behind.
                if (_handleMap.TryRemove(strInstCode, out handle))
                {
                    int ret = subscriberHelper.CancelSubscriber(handle);
                    // Zero is success; any other code is passed through as ErrorNo together with
                    // the helper's text for that code.
                    if (ret == 0)
                    {
                        NLogger.LogSysDebug($"QuoteApiRM2Impl subHandle: {handle} instID: {strInstCode}", "CancelSubscriber");
                        OnRspDepthMarketDataCancel?.Invoke(
                            new RspInfoField
                            {
                                ErrorNo = ret,
                                ErrorInfo = "",
                                InstrumentID = strInstCode
                            }, true);
                    }
                    else
                    {
                        NLogger.LogSysDebug($"QuoteApiRM2Impl subHandle: {handle} instID: {strInstCode} errMsg: {commHelper.GetErrorMsg(ret)}", "CancelSubscriber");
                        OnRspDepthMarketDataCancel?.Invoke(
                            new RspInfoField
                            {
                                ErrorNo = ret,
                                ErrorInfo = commHelper.GetErrorMsg(ret),
                                InstrumentID = strInstCode
                            }, true);
                    }
                }
                else
                {
                    OnRspDepthMarketDataCancel?.Invoke(
                        new RspInfoField
                        {
                            ErrorNo = 0,
                            ErrorInfo = "handleMap remove faild",
                            InstrumentID = strInstCode
                        }, true);
                }
            }
        }
    }
}
