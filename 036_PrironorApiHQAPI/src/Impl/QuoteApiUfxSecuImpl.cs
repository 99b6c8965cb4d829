/*
 * Adapts a UFX connection to the QuoteApi market-data interface for securities. The constructor
 * builds the server settings and obtains a communication helper on a background task, then
 * re-raises the helper's connect and disconnect callbacks as ConnectStatus events. Subscribe and
 * cancel requests go through Mc10Mgr with issue type 11, and Push11 pushes are turned by HqTool
 * into snapshots raised through OnRtnDepthMarketData. QryCodeQuote sends a single Req400 and maps
 * the Rsp400 reply into a snapshot with five bid and five offer levels. Every request method reads
 * _communicationHelper, which is only assigned once the constructor's task has run.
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
    public class QuoteApiUfxSecuImpl : QuoteApi
    {
        /// <summary>
        /// Shared helper returned by T2Factory for this instance's namespace; each subscribe,
        /// cancel and query call passes it on, and it stays null until the constructor's background
        /// task assigns it.
        /// </summary>
        CommunicationHelper _communicationHelper;

        /// <summary>
        /// Key of the form "HQ.{ServerKey}"; for example a ServerKey of "SZ1" gives "HQ.SZ1", which
        /// is the name handed to T2Factory.
        /// </summary>
        string _nameSpace;

        public QuoteApiUfxSecuImpl(ServerConfig server)
        {
            // The constructor returns before this task runs, so the helper lookup and the event
            // wiring finish asynchronously after construction.
            Task.Factory.StartNew(() =>
            {
                UfxServerConfig _server = new UfxServerConfig();
                // Each key/value pair of the supplied ServerConfig is copied into the UFX-specific
                // config before ServerKey is read from it.
                foreach (var item in server.Params)
                {
                    _server.AddParams(item.Key, item.Value);
                }

                _nameSpace = $"HQ.{_server.ServerKey}";
                _communicationHelper = T2Factory.Instance().GetT2Comm(_nameSpace, _server);

                // Removing the handler before adding it keeps OnT2Connect attached once, even if
                // the helper handed back already carries this handler.
                _communicationHelper.OnT2Connect -= OnT2Connect;
                _communicationHelper.OnT2Connect += OnT2Connect;
                _communicationHelper.OnT2Disconnected -= OnT2Disconnected;
                _communicationHelper.OnT2Disconnected += OnT2Disconnected;
            });
        }


        /// <summary>
        /// Backing delegate for OnConnected; the explicit add and remove accessors only combine
        /// handlers into it, and OnT2Connect invokes it.
        /// </summary>
        private Action<ConnectStatus> _OnConnected;
        public override event Action<ConnectStatus> OnConnected
        {
            add
            {
                _OnConnected += value;
            }

            remove
            {
                _OnConnected -= value;
            }
        }

        private void OnT2Connect()
        {
            NLogger.LogSysInfo("OnT2Connect", this.GetType().Name);
            // Connect and disconnect report the same SysEffect value; only ApiStatus tells them
            // apart.
            _OnConnected?.Invoke(new ConnectStatus { api = this, SysEffect = Prironor.DataModel.Common.ConstDefine.SystemEffect.HQANDTRANSACTION_AVAILABLE, ApiStatus = ApiStatus.Connected });
        }
        

        private Action<ConnectStatus> _OnDisconnected;
        public override event Action<ConnectStatus> OnDisconnected
        {
            add
            {
                _OnDisconnected += value;
            }

            remove
            {
                _OnDisconnected -= value;
            }
        }

        /// <summary>
        /// nReason is logged nowhere and not passed on, so listeners only learn that the link
        /// dropped.
        /// </summary>
        private void OnT2Disconnected(int nReason)
        {
            NLogger.LogSysInfo("OnT2Disconnected", this.GetType().Name);
            _OnDisconnected?.Invoke(new ConnectStatus { api = this, SysEffect = Prironor.DataModel.Common.ConstDefine.SystemEffect.HQANDTRANSACTION_AVAILABLE, ApiStatus = ApiStatus.Disconnected });
        }


        /// <summary>
        /// Returns -1 in every case, for an empty or null list and after a request is sent alike,
        /// so the outcome is only seen through OnRspDepthMarketDataCancel.
        /// </summary>
        public override int ReqDepthMarketDataCancel(List<ReqDepthMarketDataField> pReqDepthMarketDataCancel)
        {
            if (pReqDepthMarketDataCancel == null || pReqDepthMarketDataCancel.Count == 0)
            {
                return -1;
            }

            // Unlike subscribing, all instruments go into one request and no ExchangeType is set
            // on it.
            var req = new ReqUnSubcribe();

            foreach(var r in pReqDepthMarketDataCancel)
            {
                req.list.Add(r.InstrumentID);
            }
            req.IssueType = 11;
            // The push callback is a no-op, so pushes tied to this request are dropped; only the
            // reply reaches HandleRspDepthMarketDataCancel.
            Mc10Mgr.Instance().Subscribe<RspSubcriber, Push11>(_communicationHelper, req, HandleRspDepthMarketDataCancel, obj => { });

            return -1;
        }

        private Action<RspInfoField, bool> _OnRspDepthMarketDataCancel;
        public override event Action<RspInfoField, bool> OnRspDepthMarketDataCancel
        {
            add
            {
                _OnRspDepthMarketDataCancel += value;
            }

            remove
            {
                _OnRspDepthMarketDataCancel -= value;
            }
        }

        /// <summary>
        /// One request is sent per exchange, each carrying the instruments of that exchange.
        /// </summary>
        public override int ReqDepthMarketDataSubscribe(List<ReqDepthMarketDataField> pReqDepthMarketDataSubscribe)
        {
            // Instruments are grouped by ExchangeID, so the list 600000 (exchange "1"), 600001
            // ("1"), 000001 ("2") yields two requests, one holding two codes and one holding one.
            // A null list makes GroupBy throw ArgumentNullException, as no null check is made
            // here.
            foreach (var g in pReqDepthMarketDataSubscribe.GroupBy(r => r.ExchangeID))
            {
                ReqSubcriber req = new ReqSubcriber();
                req.ExchangeType = g.Key;
                foreach(var r in g)
                {
                    req.list.Add(r.InstrumentID);
                }
                req.IssueType = 11;
                Mc10Mgr.Instance().Subscribe<RspSubcriber, Push11>(_communicationHelper, req, HandleRspDepthMarketDataSubscribe, HandleRtnDepthMarketData);
            }
            // Always -1; the subscription result arrives through OnRspDepthMarketDataSubscribe and
            // the data through OnRtnDepthMarketData.
            return -1;
        }

        private Action<RspInfoField, bool> _OnRspDepthMarketDataSubscribe;
        public override event Action<RspInfoField, bool> OnRspDepthMarketDataSubscribe
        {
            add
            {
                _OnRspDepthMarketDataSubscribe += value;
            }

            remove
            {
                _OnRspDepthMarketDataSubscribe -= value;
            }
        }

        /// <summary>
        /// Replies that are not RspSubcriber are ignored without raising anything; the bool passed
        /// to listeners is always true.
        /// </summary>
        private void HandleRspDepthMarketDataCancel(object o)
        {
            var tikRes = o as RspSubcriber;
            if (tikRes == null)
                return;
            _OnRspDepthMarketDataCancel?.Invoke(new RspInfoField { ErrorNo = tikRes.ErrorNo, ErrorInfo= tikRes.ErrorInfo }, true);
        }

        private Action<RspQryHQSnapshot> _OnRtnDepthMarketData;
        public override event Action<RspQryHQSnapshot> OnRtnDepthMarketData
        {
            add
            {
                _OnRtnDepthMarketData += value;
            }

            remove
            {
                _OnRtnDepthMarketData -= value;
            }
        }

        private void HandleRspDepthMarketDataSubscribe(object o)
        {
            var tikRes = o as RspSubcriber;
            if (tikRes == null)
                return;
            _OnRspDepthMarketDataSubscribe?.Invoke(new RspInfoField { ErrorNo = tikRes.ErrorNo, ErrorInfo = tikRes.ErrorInfo }, true);
        }

        private void HandleRtnDepthMarketData(object o)
        {
            // Objects of any type other than Push11 are ignored; a Push11 is converted by
            // HqTool.HQTranstfer and raised to OnRtnDepthMarketData listeners.
            var res = o as Prironor.Api.Ufx.Response.Push11;
            if (res != null)
            {
                var codeSnapshot = HqTool.HQTranstfer(res);
                _OnRtnDepthMarketData?.Invoke(codeSnapshot);
            }
        }

        /// <summary>
        /// Builds one Req400 for a single instrument and hands the mapped snapshot to
        /// callbackAction when the reply arrives, rather than raising an event.
        /// </summary>
        public override int QryCodeQuote(ReqDepthMarketDataField req, Action<RspQryHQSnapshot> callbackAction)
        {

            var req400 = new Req400();
            req400.StockCode = req.InstrumentID;
            req400.ExchangeType = req.ExchangeID;
            // The lambda runs when RequestHelper delivers the reply; the isEnd flag is not
            // consulted.
            var requestHelper = new RequestHelper<Req400, Rsp400>(req400, (rspSnapshot, isEnd) =>
            {
                var rsp400 = rspSnapshot as Rsp400;
                var rsp = new RspQryHQSnapshot();
                rsp.LastPx = rsp400.LastPrice;
                rsp.OpenPx = rsp400.OpenPrice;
                // PreClosePx is filled from the reply's ClosePrice field.
                rsp.PreClosePx = rsp400.ClosePrice;
                rsp.HighPx = rsp400.HighPrice;
                rsp.LowPx = rsp400.LowPrice;
                rsp.BusinessBalance = rsp400.BusinessBalance;
                rsp.BusinessAmount = rsp400.BusinessAmount;

                rsp.Code = rsp400.StockCode;
                rsp.CodeName = rsp400.StockName;
                // ProductType is a fixed value for every snapshot this method produces.
                rsp.ProductType = '6';
                rsp.BuyPx = rsp400.BuyPrice1;
                rsp.BuyAmount = (uint)rsp400.BuyAmount1;

                rsp.SalePx = rsp400.SalePrice1;
                rsp.SaleAmount = (uint)rsp400.SaleAmount1;


                // Bid level 1 repeats BuyPrice1 and BuyAmount1 already stored in BuyPx and
                // BuyAmount; both EntrustCount and TotalEntrustAmount take the same amount, so a
                // BuyAmount1 of 300 gives 300 in each.
                var fiveRangeHQ = new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ();
                fiveRangeHQ.EntrustCount = (uint)rsp400.BuyAmount1;
                fiveRangeHQ.EntrustPx = rsp400.BuyPrice1;
                fiveRangeHQ.TotalEntrustAmount = (ulong)(uint)rsp400.BuyAmount1;
                rsp.BidGrd.Add(fiveRangeHQ);


                // Levels are added in order 1 to 5, so BidGrd index 0 is the best bid level and
                // index 4 the fifth.
                var fiveRangeHQ2 = new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ();
                fiveRangeHQ2.EntrustCount = (uint)rsp400.BuyAmount2;
                fiveRangeHQ2.EntrustPx = rsp400.BuyPrice2;
                fiveRangeHQ2.TotalEntrustAmount = (ulong)(uint)rsp400.BuyAmount2;
                rsp.BidGrd.Add(fiveRangeHQ2);

                var fiveRangeHQ3 = new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ();
                fiveRangeHQ3.EntrustCount = (uint)rsp400.BuyAmount3;
                fiveRangeHQ3.EntrustPx = rsp400.BuyPrice3;
                fiveRangeHQ3.TotalEntrustAmount = (ulong)(uint)rsp400.BuyAmount3;
                rsp.BidGrd.Add(fiveRangeHQ3);

                var fiveRangeHQ4 = new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ();
                fiveRangeHQ4.EntrustCount = (uint)rsp400.BuyAmount4;
                fiveRangeHQ4.EntrustPx = rsp400.BuyPrice4;
                fiveRangeHQ4.TotalEntrustAmount = (ulong)(uint)rsp400.BuyAmount4;
                rsp.BidGrd.Add(fiveRangeHQ4);

                var fiveRangeHQ5 = new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ();
                fiveRangeHQ5.EntrustCount = (uint)rsp400.BuyAmount5;
                fiveRangeHQ5.EntrustPx = rsp400.BuyPrice5;
                fiveRangeHQ5.TotalEntrustAmount = (ulong)(uint)rsp400.BuyAmount5;
                rsp.BidGrd.Add(fiveRangeHQ5);


                // Offer levels follow the same pattern as the bids, index 0 holding SalePrice1 and
                // SaleAmount1, the values also copied into SalePx and SaleAmount.
                var fiveRangeHQA1 = new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ();
                fiveRangeHQA1.EntrustCount = (uint)rsp400.SaleAmount1;
                fiveRangeHQA1.EntrustPx = rsp400.SalePrice1;
                fiveRangeHQA1.TotalEntrustAmount = (ulong)(uint)rsp400.SaleAmount1;
                rsp.OfferGrp.Add(fiveRangeHQA1);


                var fiveRangeHQA2 = new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ();
                fiveRangeHQA2.EntrustCount = (uint)rsp400.SaleAmount2;
                fiveRangeHQA2.EntrustPx = rsp400.SalePrice2;
                fiveRangeHQA2.TotalEntrustAmount = (ulong)(uint)rsp400.SaleAmount2;
                rsp.OfferGrp.Add(fiveRangeHQA2);

                var fiveRangeHQA3 = new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ();
                fiveRangeHQA3.EntrustCount = (uint)rsp400.SaleAmount3;
                fiveRangeHQA3.EntrustPx = rsp400.SalePrice3;
                fiveRangeHQA3.TotalEntrustAmount = (ulong)(uint)rsp400.SaleAmount3;
                rsp.OfferGrp.Add(fiveRangeHQA3);

                var fiveRangeHQA4 = new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ();
                fiveRangeHQA4.EntrustCount = (uint)rsp400.SaleAmount4;
                fiveRangeHQA4.EntrustPx = rsp400.SalePrice4;
                fiveRangeHQA4.TotalEntrustAmount = (ulong)(uint)rsp400.SaleAmount4;
                rsp.OfferGrp.Add(fiveRangeHQA4);

                var fiveRangeHQA5 = new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ();
                fiveRangeHQA5.EntrustCount = (uint)rsp400.SaleAmount5;
                fiveRangeHQA5.EntrustPx = rsp400.SalePrice5;
                fiveRangeHQA5.TotalEntrustAmount = (ulong)(uint)rsp400.SaleAmount5;
                rsp.OfferGrp.Add(fiveRangeHQA5);


                // A blank StockCode in the reply falls back to the requested InstrumentID, so the
                // snapshot can still be matched to its request.
                if (string.IsNullOrWhiteSpace(rsp.Code))
                {
                    rsp.Code = req.InstrumentID;
                }
                // No field of Rsp400 is copied into ExchangeType above, so unless RspQryHQSnapshot
                // sets it itself, this fills it from the request's ExchangeID.
                if (string.IsNullOrWhiteSpace(rsp.ExchangeType))
                {
                    rsp.ExchangeType = req.ExchangeID;
                }
                rsp.BusiType = BusiType.BusiSecu;
                // A null callbackAction means the mapped snapshot is built and then discarded.
                callbackAction?.Invoke(rsp);
            }, -1, -1);
            // Unlike the subscribe methods, the result here is whatever RequestHelper.Execute
            // returns for the sent request.
            return requestHelper.Execute(_communicationHelper);
        }
    }
}
