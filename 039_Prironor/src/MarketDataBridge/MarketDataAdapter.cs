/*
 * Bridges the client's connection, quote, exchange-status and risk events to a strategy-side
 * CMDBridge callback object. SubscribeNotifications attaches handlers to the ClientService,
 * CoreCalcService and CMDExpCalcService singletons and to a newly created QuoteSubscriber. Each
 * handler copies its source record field by field into a new CMDBridge structure and passes it to
 * StrategySpi. SubscribeQuote sends quote requests through that same QuoteSubscriber, so it
 * depends on SubscribeNotifications having run. RegisterSpi must run before events arrive, because
 * the handlers call StrategySpi without a null check.
 */
using Prironor.DataModel.Hq;
using System;
using System.Collections.Generic;

#pragma warning disable 108

namespace MarketDataBridge
{
    /// <summary>
    /// Plays the CMDBridge adapter role toward the strategy: subscribe requests come in through the
    /// interface methods, and translated events go out through StrategySpi.
    /// </summary>
    internal class MarketDataAdapter : CMDBridge.CCLRMdAdapterApi, IQuoteSubscriber
    {
        
        /// <summary>
        /// This is the callback target for every translated event. It is assigned by RegisterSpi
        /// and read by each handler at call time without a null check, so it must be set before
        /// SubscribeNotifications lets events through.
        /// </summary>
        public CMDBridge.CCLRMdAdapterSpi StrategySpi;
        /// <summary>
        /// SubscribeNotifications creates a new instance on each call. SubscribeQuote then reuses
        /// it for every quote request, tying those requests to the HandleDepthMarketData handler
        /// attached to it.
        /// </summary>
        private QuoteSubscriber quoteSubscriber;
        public QuoteSubscriber QuoteSubscriber
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return quoteSubscriber;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                quoteSubscriber = value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RegisterSpi(CMDBridge.CCLRMdAdapterSpi l)
        {
            // This replaces any earlier callback object. Handlers read the field when each event
            // fires, so every event after this assignment goes to the new object.
            StrategySpi = l;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SubscribeNotifications()
        {
            // Each event is detached before it is attached. Calling this method more than once
            // therefore leaves one copy of each handler on the singleton services, rather than
            // stacking duplicates that would forward every event twice.
            Prironor.Business.Core.Services.ClientService.GetInstance().CmdConnectStatusNotify -= new System.Action<Prironor.DataModel.Common.ConnectStatus>(HandleConnectStatus);
            Prironor.Business.Core.Services.ClientService.GetInstance().CmdConnectStatusNotify += new System.Action<Prironor.DataModel.Common.ConnectStatus>(HandleConnectStatus);
            // A new subscriber replaces any earlier one on every call. Its name comes from the
            // string table, and its priority is fixed at Normal.
            QuoteSubscriber = new QuoteSubscriber { Subscriber = StringLookup.StringTable.KHaOy7hMPs(7072), Priority = SubscribePriority.Normal };
            // Remove followed by Combine is the explicit form of -= then +=, so at most one
            // HandleDepthMarketData sits in this subscriber's delegate chain.
            QuoteSubscriber.OnRtnCalcDepthMarketDataNotify = (System.Action<Prironor.DataModel.TradeCalc.CalcDepthMarketData>)global::System.Delegate.Remove(QuoteSubscriber.OnRtnCalcDepthMarketDataNotify, new System.Action<Prironor.DataModel.TradeCalc.CalcDepthMarketData>(HandleDepthMarketData));
            QuoteSubscriber.OnRtnCalcDepthMarketDataNotify = (System.Action<Prironor.DataModel.TradeCalc.CalcDepthMarketData>)global::System.Delegate.Combine(QuoteSubscriber.OnRtnCalcDepthMarketDataNotify, new System.Action<Prironor.DataModel.TradeCalc.CalcDepthMarketData>(HandleDepthMarketData));
            Prironor.Business.Core.Services.ClientService.GetInstance().ExchangeStatusNotify -= new System.Action<Prironor.DataModel.Rsponse.RspExchangeStatus>(HandleExchangeStatus);
            Prironor.Business.Core.Services.ClientService.GetInstance().ExchangeStatusNotify += new System.Action<Prironor.DataModel.Rsponse.RspExchangeStatus>(HandleExchangeStatus);
            Prironor.Business.Core.Services.ClientService.GetInstance().RiskWarnningNotify -= new System.Action<Prironor.DataModel.Rsponse.RspRiskWarnningInfo, bool>(HandleRiskWarning);
            Prironor.Business.Core.Services.ClientService.GetInstance().RiskWarnningNotify += new System.Action<Prironor.DataModel.Rsponse.RspRiskWarnningInfo, bool>(HandleRiskWarning);
            // Calculated account risk comes from a different service than the client risk warnings
            // above, but both end in the same strategy callback, OnRtnTradingAccountRisk.
            Prironor.Business.Core.Services.CoreCalcService.GetInstance().OnRtnTradingAccountRiskNotify -= new System.Action<Prironor.DataModel.TradeCalc.CalcTradingAccountRisk>(HandleTradingAccountRisk);
            Prironor.Business.Core.Services.CoreCalcService.GetInstance().OnRtnTradingAccountRiskNotify += new System.Action<Prironor.DataModel.TradeCalc.CalcTradingAccountRisk>(HandleTradingAccountRisk);
            // Snapshots from this service take a separate path from the subscriber's depth data
            // and are translated by HandleMarketSnapshot instead.
            Prironor.Business.ExpCalc.Service.CMDExpCalcService.GetInstance().OnRtnDepthMarketDataNotify -= new System.Action<Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot>(HandleMarketSnapshot);
            Prironor.Business.ExpCalc.Service.CMDExpCalcService.GetInstance().OnRtnDepthMarketDataNotify += new System.Action<Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot>(HandleMarketSnapshot);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int SubscribeTrade(System.Collections.Generic.List<CMDBridge.TALBERIASubscribeTradeField> l)
        {
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int UnSubscribeTrade(System.Collections.Generic.List<CMDBridge.TALBERIASubscribeTradeField> l)
        {
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int SubscribeQuote(System.Collections.Generic.List<CMDBridge.TALBERIASubscribeMarketField> l)
        {
            // This sends one ReqFastSubHq per entry, all under the shared QuoteSubscriber. An
            // empty list sends nothing, and the method returns 0 either way.
            foreach (var v in l)
            {
                Prironor.Business.Core.Services.ClientService.GetInstance().ReqFastSubHq(QuoteSubscriber, v.InstrumentID, v.ExchangeID);
            }
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int UnSubscribeQuote(System.Collections.Generic.List<CMDBridge.TALBERIASubscribeMarketField> l)
        {
            return 0;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void HandleConnectStatus(Prironor.DataModel.Common.ConnectStatus l)
        {
            // Only status changes for the combined quote-and-transaction system effect reach the
            // strategy; changes for any other SysEffect are ignored. Within that effect, any
            // ApiStatus other than Connected is reported as OnCmdMdDisConnected.
            if (Prironor.DataModel.Common.ConstDefine.SystemEffect.HQANDTRANSACTION_AVAILABLE == l.SysEffect)
            {
                if (Prironor.DataModel.Common.ApiStatus.Connected == l.ApiStatus)
                {
                    StrategySpi.OnCmdMdConnected();
                }
                else
                {
                    StrategySpi.OnCmdMdDisConnected();
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void HandleDepthMarketData(Prironor.DataModel.TradeCalc.CalcDepthMarketData l)
        {
            // The depth record is copied field by field into a new snapshot. Most names match, but
            // Volume becomes TradeVolume, Turnover becomes TradeBalance, MinLimitOrderVolume
            // becomes MinLimitedAmount and PriceTick becomes TickSize.
            var v = new CMDBridge.TALBERIAMarketSnapshot();
            // DataType and InstrumentTradeStatus are narrowed to SByte to fit the bridge
            // structure's fields.
            v.DataType = (SByte)l.DataType;
            v.TradingDay = (l.TradingDay);
            v.ExchangeID = (l.ExchangeID);
            v.InstrumentID = (l.InstrumentID);
            v.LastPrice = (l.LastPrice);
            v.PreSettlementPrice = (l.PreSettlementPrice);
            v.PreOpenInterest = (l.PreOpenInterest);
            v.PreClosePrice = (l.PreClosePrice);
            v.OpenPrice = (l.OpenPrice);
            v.HighestPrice = (l.HighestPrice);
            v.LowestPrice = (l.LowestPrice);
            v.TradeVolume = (l.Volume);
            v.TradeBalance = (l.Turnover);
            v.OpenInterest = (l.OpenInterest);
            v.ClosePrice = (l.ClosePrice);
            v.SettlementPrice = (l.SettlementPrice);
            v.UpperLimitPrice = (l.UpperLimitPrice);
            v.LowerLimitPrice = (l.LowerLimitPrice);
            v.PreDelta = (l.PreDelta);
            v.CurrDelta = (l.CurrDelta);
            v.UpdateTime = (l.UpdateTime);
            v.BidPrice1 = (l.BidPrice1);
            v.BidVolume1 = (l.BidVolume1);
            v.AskPrice1 = (l.AskPrice1);
            v.AskVolume1 = (l.AskVolume1);
            v.BidPrice2 = (l.BidPrice2);
            v.BidVolume2 = (l.BidVolume2);
            v.AskPrice2 = (l.AskPrice2);
            v.AskVolume2 = (l.AskVolume2);
            v.BidPrice3 = (l.BidPrice3);
            v.BidVolume3 = (l.BidVolume3);
            v.AskPrice3 = (l.AskPrice3);
            v.AskVolume3 = (l.AskVolume3);
            v.BidPrice4 = (l.BidPrice4);
            v.BidVolume4 = (l.BidVolume4);
            v.AskPrice4 = (l.AskPrice4);
            v.AskVolume4 = (l.AskVolume4);
            v.BidPrice5 = (l.BidPrice5);
            v.BidVolume5 = (l.BidVolume5);
            v.AskPrice5 = (l.AskPrice5);
            v.AskVolume5 = (l.AskVolume5);
            v.AveragePrice = (l.AveragePrice);
            v.ProductID = (l.ProductID);
            v.InstrumentTradeStatus = (SByte)l.InstrumentTradeStatus;
            v.MinLimitedAmount = (l.MinLimitOrderVolume);
            v.TickSize = (l.PriceTick);
            // Because each event gets a fresh structure, the strategy never receives values left
            // over from an earlier tick.
            StrategySpi.OnRtnMarketData(v);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void HandleMarketSnapshot(Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot l)
        {
            var v = new CMDBridge.TALBERIAMarketSnapshot();
            // A null snapshot still reaches the strategy, as an empty TALBERIAMarketSnapshot with
            // every field at its default value.
            if (null != l)
            {
                // Level 1 comes from the top-of-book fields SalePx and BuyPx, not from entry 0 of
                // the depth lists. Amounts are cast to int for the bridge structure.
                v.InstrumentID = l.Code;
                v.ExchangeID = l.ExchangeType;
                v.AskPrice1 = l.SalePx;
                v.AskVolume1 = ((int)l.SaleAmount);
                v.BidPrice1 = l.BuyPx;
                v.BidVolume1 = ((int)l.BuyAmount);
                // Levels 2 to 5 are filled from indexes 1 to 4 only when both sides carry at least
                // five entries. If either side is shorter, for example 5 offers but 3 bids, levels
                // 2 to 5 on both sides keep their defaults rather than being filled partly.
                if ((l.OfferGrp.Count >= 5) && (l.BidGrd.Count >= 5))
                {
                    v.AskPrice2 = l.OfferGrp[1].EntrustPx;
                    v.AskVolume2 = ((int)l.OfferGrp[1].EntrustCount);
                    v.BidPrice2 = l.BidGrd[1].EntrustPx;
                    v.BidVolume2 = ((int)l.BidGrd[1].EntrustCount);
                    v.AskPrice3 = l.OfferGrp[2].EntrustPx;
                    v.AskVolume3 = ((int)l.OfferGrp[2].EntrustCount);
                    v.BidPrice3 = l.BidGrd[2].EntrustPx;
                    v.BidVolume3 = ((int)l.BidGrd[2].EntrustCount);
                    v.AskPrice4 = l.OfferGrp[3].EntrustPx;
                    v.AskVolume4 = ((int)l.OfferGrp[3].EntrustCount);
                    v.BidPrice4 = l.BidGrd[3].EntrustPx;
                    v.BidVolume4 = ((int)l.BidGrd[3].EntrustCount);
                    v.AskPrice5 = l.OfferGrp[4].EntrustPx;
                    v.AskVolume5 = ((int)l.OfferGrp[4].EntrustCount);
                    v.BidPrice5 = l.BidGrd[4].EntrustPx;
                    v.BidVolume5 = ((int)l.BidGrd[4].EntrustCount);
                }

                // HoldAmount maps to OpenInterest and BusinessAmount to TradeVolume. Fields this
                // method never sets stay at their defaults, unlike on the depth-data path:
                // TradingDay, UpdateTime, ProductID, TickSize, TradeBalance and the delta values.
                v.LastPrice = l.LastPx;
                v.OpenPrice = l.OpenPx;
                v.HighestPrice = l.HighPx;
                v.LowestPrice = l.LowPx;
                v.AveragePrice = l.AvgPx;
                v.TradeVolume = ((int)l.BusinessAmount);
                v.OpenInterest = l.HoldAmount;
                v.UpperLimitPrice = l.UpPx;
                v.LowerLimitPrice = l.DownPx;
                v.PreClosePrice = l.PreClosePx;
                v.ClosePrice = l.ClosePx;
                v.PreSettlementPrice = l.PrevSettlement;
                v.SettlementPrice = l.Settlement;
                v.PreOpenInterest = l.PreOpenInterest;
            }

            StrategySpi.OnRtnMarketData(v);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void HandleExchangeStatus(Prironor.DataModel.Rsponse.RspExchangeStatus l)
        {
            // CodeType maps to ProductID and Code to InstrumentID. The trade flag and exchange
            // status are narrowed to SByte codes.
            var v = new CMDBridge.TALBERIAInstrumentStatusField();
            v.ExchangeID = (l.ExchangeType);
            v.ProductID = (l.CodeType);
            v.InstrumentID = (l.Code);
            v.TradingFlag = (SByte)l.EnTradeFlag;
            v.InstrumentTradeStatus = (SByte)l.ExchStatus;
            StrategySpi.OnRtnInstrumentStatus(v);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void HandleTradingAccountRisk(Prironor.DataModel.TradeCalc.CalcTradingAccountRisk l)
        {
            // RiskFlag passes through unchanged here, whereas HandleRiskWarning inverts its flag
            // before filling the same structure type.
            var v = new CMDBridge.TALBERIARtnTradingAccountRiskField();
            v.AccountID = (l.FundAccount);
            v.ExchangeID = (l.ExchangeID);
            v.ProductID = (l.ProductID);
            v.InstrumentID = (l.InstrumentID);
            v.TradingRiskID = (l.TradingRiskID);
            v.RiskFlag = (SByte)l.RiskFlag;
            v.TradingRiskType = (SByte)l.TradingRiskType;
            v.RiskContent = (l.RiskContent);
            StrategySpi.OnRtnTradingAccountRisk(v);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void HandleRiskWarning(Prironor.DataModel.Rsponse.RspRiskWarnningInfo l, bool o)
        {
            // This uses the same structure and callback as HandleTradingAccountRisk, so the
            // strategy receives client warnings and calculated account risk through one entry
            // point. The source names differ, for example TraderAccount maps to AccountID and
            // FutucodeType to ProductID.
            var v = new CMDBridge.TALBERIARtnTradingAccountRiskField();
            v.AccountID = (l.TraderAccount);
            v.ExchangeID = (l.ExchangeType);
            v.ProductID = (l.FutucodeType);
            v.InstrumentID = (l.FutuCode);
            v.TradingRiskID = (l.FutuRiskId);
            // The warning flag is inverted: '1' is sent as '0', and any other character is sent as
            // '1'. For example, FutuRiskFlag '1' yields RiskFlag 48, the character code of '0'.
            v.RiskFlag = (((l.FutuRiskFlag == '1') ? ((SByte)'0') : ((SByte)'1')));
            v.TradingRiskType = (SByte)l.FutuRiskType;
            v.RiskContent = (l.FutuRiskContent);
            StrategySpi.OnRtnTradingAccountRisk(v);
        }
    }
}

#pragma warning restore 108
