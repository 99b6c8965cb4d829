/*
 * Defines a base for market-quote clients: every request method here does nothing and returns -1
 * until a subclass overrides it, and replies arrive through matching events rather than return
 * values. A caller subscribes to a response event and then calls its request method, treating the
 * int result as a status. Nothing in this class raises any event, so overriding implementations
 * must supply all delivery.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using System;
using System.Collections.Generic;

namespace Prironor.Api.HQAPI.Api
{
    public abstract partial class QuoteApi
    {
        public UserBase User { get; set; }

        /// <summary>
        /// The base returns -1 without doing anything.
        /// </summary>
        public virtual int Release()
        {
            return -1;
        }


        /// <summary>
        /// These are virtual, so a subclass may override them with its own add and remove logic;
        /// subscribers get nothing unless the implementation raises them.
        /// </summary>
        public virtual event Action<ConnectStatus> OnConnected;
        public virtual event Action<ConnectStatus> OnDisconnected;
        public virtual event Action<ConnectStatus> OnHeartCalled;
        public ApiStatus ConnectStatus { get; set; }

        /// <summary>
        /// Unlike the other requests, this returns void, so the caller gets no status code even
        /// from an override.
        /// </summary>
        public virtual void ReqCodeProperty(ReqCodeProperty req) { }

        public virtual int ReqQryServerInfo()
        {
            return -1;
        }

        public virtual event Action<RspQryHQServerInfo> OnRspQryHQServerInfo;


        /// <summary>
        /// 查询行情市场预警
        /// </summary>
        public virtual int ReqQryMarketReference(
            ReqQryHQMarketReference req)
        {
            return -1;
        }

        public virtual event Action<RspQryHQMarketReference> OnRspQryHQMarketReference;


        /// <summary>
        /// 分笔查询请求
        /// </summary>
        public virtual int ReqTickSnapshot(ReqTickSnapshot req)
        {
            return -1;
        }

        public virtual event Action<List<RspQryHistickSearchDatetime>> OnRspTickSnapshot;


        /// <summary>
        /// K线请求
        /// </summary>
        public virtual int ReqDepthMarketDataKLines(ReqKLinesStruct req)
        {
            return -1;
        }

        public virtual event Action<RspKLines> OnRspKlines;


        /// <summary>
        /// 当日或历史分时线路请求
        /// </summary>
        public virtual int ReqDepthMarketDataTDLines(ReqTDLineStruct req)
        {
            return -1;
        }

        public virtual event Action<RspTDLine> OnRspTDLine;


        /// <summary>
        /// 登陆行情服务器
        /// </summary>
        public virtual int ReqLogin()
        {
            return -1;
        }
        public virtual event Action<RspLogin, bool> OnRspLogin;


        /// <summary>
        /// 取消行情请求
        /// </summary>
        public virtual int ReqDepthMarketDataCancel(List<ReqDepthMarketDataField> pReqDepthMarketDataCancel)
        {
            return -1;
        }

        public virtual event Action<RspInfoField, bool> OnRspDepthMarketDataCancel;


        /// <summary>
        /// 行情请求
        /// </summary>
        public virtual int ReqDepthMarketDataSubscribe(
            List<ReqDepthMarketDataField> pReqDepthMarketDataSubscribe)
        {
            return -1;
        }

        public virtual event Action<RspInfoField, bool> OnRspDepthMarketDataSubscribe;
        /// <summary>
        /// Carries snapshot payloads rather than the response info and bool flag that the subscribe
        /// and cancel events pass.
        /// </summary>
        public virtual event Action<RspQryHQSnapshot> OnRtnDepthMarketData;


        /// <summary>
        /// 请求接口一次性返回数据
        /// </summary>
        public virtual int QryCodeQuote(
            ReqDepthMarketDataField req,
            Action<RspQryHQSnapshot> callbackAction)
        {
            return -1;
        }
    }
}
