/*
 * Adapts a quote connection to the QuoteApi contract. Setting up the connection is done on a
 * background task. That task builds a UfxServerConfig from the server parameters, fetches a "RMIQ"
 * communication object from T2Factory and hooks its connect and disconnect notifications.
 * Subscribe and cancel requests are sent through Mc10Mgr on that shared Communication object.
 * Replies and pushed quotes come back through private callbacks, which turn them into the public
 * events.
 */
namespace Prironor.Api.HQAPI.Impl
{
    using Extend;
    using System;
    using System.Collections.Generic;

    using Prironor.Api.HQAPI.Api;
    using Prironor.Api.Ufx.VELMENIA.Request;
    using Prironor.Api.Ufx.VELMENIA.Response;


    using Prironor.DataModel.Common;
    using Prironor.DataModel.Hq.Request;
    using Prironor.DataModel.Hq.Rsponse;
    using Prironor.Log;
    using Prironor.Api.Ufx.T2Conn;
    using Prironor.Api.Ufx.Impl;
    using Prironor.Api.Ufx.Response;
    using Prironor.Api.Ufx.Request;

    /// <summary>
    ///     mini行情接口
    /// </summary>
    public class QuoteApiRMImpl : QuoteApi
    {
        /// <summary>
        /// Assigned only inside the constructor's background task, so subscribe and cancel calls
        /// rely on that task having finished.
        /// </summary>
        private CommunicationHelper Communication;

        public override event Action<ConnectStatus> OnConnected;
        public override event Action<ConnectStatus> OnDisconnected;
        public override event Action<RspInfoField, bool> OnRspDepthMarketDataSubscribe;
        public override event Action<RspInfoField, bool> OnRspDepthMarketDataCancel;
        public override event Action<RspQryHQSnapshot> OnRtnDepthMarketData;

#region 行情接口
        public QuoteApiRMImpl(ServerConfig server)
        {
            // The constructor returns before the connection exists, and connection state is
            // reported later through OnConnected and OnDisconnected.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                var serverConfig = new UfxServerConfig();
                foreach (var s in server.Params)
                {
                    serverConfig.AddParams(s.Key, s.Value);
                }

                Communication = T2Factory.Instance().GetT2Comm("RMIQ", serverConfig);
                // Removing each handler before adding it keeps at most one copy of this object's
                // handler on the connection.
                Communication.OnT2Connect -= onConnected;
                Communication.OnT2Connect += onConnected;
                Communication.OnT2Disconnected -= onDisconnected;
                Communication.OnT2Disconnected += onDisconnected;
            });
        }
        private void onConnected()
        {
            NLogger.LogSysInfo("行情已连接");
            // Both connect and disconnect events report this instance with SystemEffect.Span_Day.
            OnConnected?.Invoke(new ConnectStatus { api = this, ApiStatus = ApiStatus.Connected, SysEffect = Prironor.DataModel.Common.ConstDefine.SystemEffect.Span_Day });
        }

        private void onDisconnected(int iReson)
        {
            NLogger.LogSysInfo("行情已断开");
            OnDisconnected?.Invoke(new ConnectStatus { api = this, ApiStatus = ApiStatus.Disconnected, SysEffect = Prironor.DataModel.Common.ConstDefine.SystemEffect.Span_Day });
        }
        /// <summary>
        ///     mini行情需要 传输全量产品
        ///  调用现有的行情订阅请求
        /// </summary>
        /// <param name="pReqDepthMarketDataSubscribe"></param>
        /// <returns></returns>
        public override int ReqDepthMarketDataSubscribe(List<ReqDepthMarketDataField> pReqDepthMarketDataSubscribe)
        {
            ReqSubcriber subCribe = new ReqSubcriber();
            // All instrument IDs go into one request under issue type 10008, and the cancel
            // request uses the same type.
            subCribe.IssueType = 10008;
            foreach (var request in pReqDepthMarketDataSubscribe)
            {
                subCribe.list.Add(request.InstrumentID);
            }
            Mc10Mgr.Instance().Subscribe<RspSubcriber, Push10008>(Communication, subCribe,
                RspReqDepthMarketDataSubscribe, RtnDepthMarketData);
            // Returns -1 on every call; the real outcome arrives later through
            // OnRspDepthMarketDataSubscribe.
            return -1;
        }

        /// <summary>
        /// 相应订阅行情结果
        /// </summary>
        /// <param name="o"></param>
        private void RspReqDepthMarketDataSubscribe(object o)
        {
            // A reply of any other type is logged as empty and raises no event.
            var r = o as RspSubcriber;
            if (r == null)
            {
                NLogger.LogBusiError("相应查询订阅信息结果为空","");
                return;
            }
            // A non-zero error is logged and then passed to OnRspDepthMarketDataSubscribe like any
            // other reply.
            if (r.ErrorNo != 0)
            {
                NLogger.LogBusiError("相应查询订阅信息:"+r.ErrorNo + r.ErrorInfo,"");
            }

            // The second event argument is always true.
            OnRspDepthMarketDataSubscribe?.Invoke(new RspInfoField
            {
                ErrorNo = r.ErrorNo,
                ErrorInfo = r.ErrorInfo
            }, true);
        }

        private void RtnDepthMarketData(object o)
        {
            // Pushes of any other type are dropped without logging.
            var req = o as Push10008;
            if (req==null) return;
            
            // HqTool.HQTranstfer converts the pushed Quota into the RspQryHQSnapshot passed to
            // OnRtnDepthMarketData.
            var marketdata = HqTool.HQTranstfer(req.Quota);
            OnRtnDepthMarketData?.Invoke(marketdata);
        }

        /// <summary>
        ///     mini行情取消订阅
        /// </summary>
        /// <param name="pReqDepthMarketDataCancel"></param>
        /// <returns></returns>
        public override int ReqDepthMarketDataCancel(List<ReqDepthMarketDataField> pReqDepthMarketDataCancel)
        {
            // A null or empty list returns -1 without sending anything, which is the same value a
            // sent request returns.
            if (pReqDepthMarketDataCancel == null || pReqDepthMarketDataCancel.Count == 0)
                return -1;

            ReqUnSubcribe unSubcribe = new ReqUnSubcribe();
            unSubcribe.IssueType = 10008;
            foreach (var reqDepth in pReqDepthMarketDataCancel)
            {
                unSubcribe.list.Add(reqDepth.InstrumentID);
            }
            // Treating the cancel as an IApiMcReq lets it go through the same Subscribe path as a
            // subscription.
            IApiMcReq subCribe = unSubcribe;

            // The cancel reply goes to RspReqDepthMarketDataUnSubscribe, and an empty lambda
            // ignores any pushes tied to this request.
            Mc10Mgr.Instance().Subscribe<RspSubcriber, Push10008>(Communication, subCribe,
                RspReqDepthMarketDataUnSubscribe, o => { });
            return -1;
        }

        private void RspReqDepthMarketDataUnSubscribe(object o)
        {
            // Unlike the subscribe reply, a wrong-typed reply here is dropped without logging, and
            // an error code is not logged either.
            var r = o as RspSubcriber;
            if (r == null)
                return;
            OnRspDepthMarketDataCancel?.Invoke(new RspInfoField
            {
                ErrorNo = r.ErrorNo,
                ErrorInfo = r.ErrorInfo
            }, true);
        }

#endregion
    }
}
