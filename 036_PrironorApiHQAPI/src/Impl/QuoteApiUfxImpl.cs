/*
 * Connects a quote API to a UFX/T2 connection. The constructor builds a server config from the
 * given parameters on a background task, gets a communication helper from the T2 factory, and
 * hooks the helper's connect and disconnect notifications. Subscribe and cancel requests copy
 * instrument IDs into a request object and pass it to Mc10Mgr.Instance().Subscribe, along with a
 * response callback and a push callback. Those callbacks check the runtime type of what arrives:
 * acknowledgements become RspInfoField results, and pushed quote records are converted with
 * HQTranstfer and raised as depth market data.
 */
using Prironor.Api.HQAPI.Api;
using Prironor.Api.HQAPI.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Request;
using Prironor.Api.Ufx.Response;
using Prironor.Api.Ufx.T2Conn;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Prironor.Api.HQAPI.Impl
{
    public class QuoteApiUfxImpl : QuoteApi
    {
        /// <summary>
        /// Assigned only inside the constructor's background task, so it holds null until that task
        /// has run; every subscribe and cancel request passes it on to Mc10Mgr.
        /// </summary>
        private CommunicationHelper helper;

        private Action<ConnectStatus> onConnected;
        private Action<ConnectStatus> onDisconnected;
        private Action<RspInfoField, bool> onRspDepthMarketDataCancel;
        private Action<RspInfoField, bool> onRspDepthMarketDataSubscribe;
        private Action<RspQryHQSnapshot> onRtnDepthMarketData;

        /// <summary>
        /// Returns before the connection is set up, because the config build and helper lookup run
        /// on a separate task.
        /// </summary>
        public QuoteApiUfxImpl(ServerConfig server)
        {
            Task.Factory.StartNew(() =>
            {
                UfxServerConfig config = new UfxServerConfig();
                foreach (var item in server.Params)
                {
                    config.AddParams(item.Key, item.Value);
                }
                helper = T2Factory.Instance().GetT2Comm("ufx", config);
                // Removing each handler before adding it means that, if the factory returns a
                // helper that already carries these handlers, each one still fires once per
                // notification.
                helper.OnT2Connect -= OnConnectFunc;
                helper.OnT2Connect += OnConnectFunc;
                helper.OnT2Disconnected -= OnDisconnectFunc;
                helper.OnT2Disconnected += OnDisconnectFunc;
            });
        }

        void OnConnectFunc()
        {
            NLogger.LogSysInfo("OnConnectFunc", "ufx.log");
            // The status carries this instance as api, so a handler shared by several APIs can
            // tell which one connected.
            onConnected?.Invoke(new ConnectStatus { api = this, ApiStatus = ApiStatus.Connected, SysEffect = Prironor.DataModel.Common.ConstDefine.SystemEffect.Quote });
        }

        void OnDisconnectFunc(int reason)
        {
            NLogger.LogSysInfo("OnDisconnected", "ufx.log");
            // The numeric reason is not passed on; subscribers only see a Disconnected status.
            onDisconnected?.Invoke(new ConnectStatus { api = this, ApiStatus = ApiStatus.Disconnected, SysEffect = Prironor.DataModel.Common.ConstDefine.SystemEffect.Quote });
        }
        /// <summary>
        /// The explicit accessors store subscribers in private fields, so the callbacks can raise
        /// them with a null-conditional invoke; with no subscribers nothing is raised.
        /// </summary>
        public override event Action<ConnectStatus> OnConnected
        {
            add
            {
                onConnected += value;
            }

            remove
            {
                onConnected -= value;
            }
        }

        public override event Action<ConnectStatus> OnDisconnected
        {
            add
            {
                onDisconnected += value;
            }

            remove
            {
                onDisconnected -= value;
            }
        }

        public override int ReqDepthMarketDataCancel(List<ReqDepthMarketDataField> pReqDepthMarketDataCancel)
        {
            // A null or empty list returns -1 without building a request or touching the helper.
            if (pReqDepthMarketDataCancel == null || pReqDepthMarketDataCancel.Count == 0)//取消或者退订的合约不合法
            {
                return -1;
            }

            ReqUnSubcribe req = new ReqUnSubcribe();
            foreach (var Row in pReqDepthMarketDataCancel)
            {
                req.list.Add(Row.InstrumentID);
            }
            bool Flag = false;
            // Only the first instrument ID decides the route for the whole list; for example,
            // ["A&B", "C"] goes entirely through pelvoRio33102, and ["C", "A&B"] goes entirely
            // through pelvoRio33100.
            if (pReqDepthMarketDataCancel[0].InstrumentID.Contains('&'))
            {
                Flag = true;
            }
            if (Flag)
            {
                req.IssueType = (int)Prironor.Api.Ufx.Request.IssueType.pelvoRio33102;
                // Cancellation uses the same Subscribe call as subscription and differs only in
                // the ReqUnSubcribe request object and the cancel-side callbacks.
                Mc10Mgr.Instance().Subscribe<RspSubcriber, Push33102>(helper, req, ReqUnSubscribe, ReqUnSubscribePush);
            }
            else
            {
                req.IssueType = (int)Prironor.Api.Ufx.Request.IssueType.pelvoRio33100;
                Mc10Mgr.Instance().Subscribe<RspSubcriber, Push33100>(helper, req, ReqUnSubscribePtn, ReqUnSubscribePtnPush);
            }
            return -1;
        }

        /// <summary>
        /// Objects of any other type are ignored, and the second event argument is passed as true
        /// here and in every other acknowledgement callback.
        /// </summary>
        void ReqUnSubscribe(object o)
        {
            if (o is RspSubcriber)
            {
                var Str = o as RspSubcriber;
                onRspDepthMarketDataCancel?.Invoke(new RspInfoField { ErrorNo = Str.ErrorNo, ErrorInfo = Str.ErrorInfo }, true);
            }
        }

        public override event Action<RspInfoField, bool> OnRspDepthMarketDataCancel
        {
            add
            {
                onRspDepthMarketDataCancel += value;
            }
            remove
            {
                onRspDepthMarketDataCancel -= value;
            }

        }

        public override int ReqDepthMarketDataSubscribe(List<ReqDepthMarketDataField> pReqDepthMarketDataSubscribe)
        {
            if (pReqDepthMarketDataSubscribe == null || pReqDepthMarketDataSubscribe.Count == 0)
            {
                return -1;
            }
            bool Flag = false;
            // The same first-element rule as in the cancel path picks the route.
            if (pReqDepthMarketDataSubscribe[0].InstrumentID.Contains('&'))
            {
                Flag = true;
            }
            ReqSubcriber _req = new ReqSubcriber();
            foreach (var Row in pReqDepthMarketDataSubscribe)
            {
                _req.list.Add(Row.InstrumentID);
            }
            //申请10档
            if (Flag)
            {
                _req.IssueType = (int)Prironor.Api.Ufx.Request.IssueType.pelvoRio33102;
                //三方申请10档
                Mc10Mgr.Instance().Subscribe<RspSubcriber, Push33102>(helper, _req, ReqSubscribe, ReqSubscribePush);
            }
            else
            {
                _req.IssueType = (int)Prironor.Api.Ufx.Request.IssueType.pelvoRio33100;
                //三方申请普通
                Mc10Mgr.Instance().Subscribe<RspSubcriber, Push33100>(helper, _req, ReqSubscribePtn, ReqSubscribePtnPush);
            }

            return -1;
        }

        /// <summary>
        /// Each Push33102 record is converted by HQTranstfer before it is raised, so subscribers
        /// receive RspQryHQSnapshot rather than the raw push type.
        /// </summary>
        void ReqSubscribePush(object Obj)
        {
            if (Obj is Push33102)
            {
                var Ref = Obj as Push33102;
                var Quote = Ref.Quota.HQTranstfer();
                onRtnDepthMarketData?.Invoke(Quote);
            }
        }

        /// <summary>
        /// Quotes that arrive through the cancel path still raise OnRtnDepthMarketData, exactly as
        /// the subscribe push does.
        /// </summary>
        void ReqUnSubscribePush(object Obj)
        {
            if (Obj is Push33102)
            {
                var Ref = Obj as Push33102;
                var Quote = Ref.Quota.HQTranstfer();
                onRtnDepthMarketData?.Invoke(Quote);
            }
        }

        void ReqSubscribe(object o)
        {
            if (o is RspSubcriber)
            {
                var Str = o as RspSubcriber;
                onRspDepthMarketDataSubscribe?.Invoke(new RspInfoField { ErrorNo = Str.ErrorNo, ErrorInfo = Str.ErrorInfo }, true);
            }
        }

        /// <summary>
        /// This is the pelvoRio33100 counterpart of ReqUnSubscribe and reports to the same cancel
        /// event.
        /// </summary>
        void ReqUnSubscribePtn(object o)
        {
            if (o is RspSubcriber)
            {
                var Str = o as RspSubcriber;
                onRspDepthMarketDataCancel?.Invoke(new RspInfoField { ErrorNo = Str.ErrorNo, ErrorInfo = Str.ErrorInfo }, true);
            }
        }

        /// <summary>
        /// This is the pelvoRio33100 counterpart of ReqSubscribe and feeds the same subscribe
        /// acknowledgement event.
        /// </summary>
        void ReqSubscribePtn(object o)
        {
            if (o is RspSubcriber)
            {
                var Str = o as RspSubcriber;
                onRspDepthMarketDataSubscribe?.Invoke(new RspInfoField { ErrorNo = Str.ErrorNo, ErrorInfo = Str.ErrorInfo }, true);
            }
        }


        /// <summary>
        /// This is the Push33100 counterpart of ReqSubscribePush, so both routes end in the same
        /// OnRtnDepthMarketData event.
        /// </summary>
        void ReqSubscribePtnPush(object Obj)
        {
            if (Obj is Push33100)
            {
                var Ref = Obj as Push33100;
                var Quote = Ref.Quota.HQTranstfer();
                onRtnDepthMarketData?.Invoke(Quote);
            }
        }

        /// <summary>
        /// Mirrors ReqUnSubscribePush for Push33100 records.
        /// </summary>
        void ReqUnSubscribePtnPush(object Obj)
        {
            if (Obj is Push33100)
            {
                var Ref = Obj as Push33100;
                var Quote = Ref.Quota.HQTranstfer();
                onRtnDepthMarketData?.Invoke(Quote);
            }
        }

        public override event Action<RspInfoField, bool> OnRspDepthMarketDataSubscribe
        {
            add
            {
                onRspDepthMarketDataSubscribe += value;
            }
            remove
            {
                onRspDepthMarketDataSubscribe -= value;
            }
        }


        /// <summary>
        /// All four push callbacks raise this event, whether the push arrived through the subscribe
        /// route or the cancel route.
        /// </summary>
        public override event Action<RspQryHQSnapshot> OnRtnDepthMarketData
        {
            add
            {
                onRtnDepthMarketData += value;
            }
            remove
            {
                onRtnDepthMarketData -= value;
            }
        }



    }
}
