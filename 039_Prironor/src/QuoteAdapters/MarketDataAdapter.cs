/*
 * Bridges quote, exchange-status, connection and risk events from the client's services into the
 * strategy framework's callback object. RegisterSpi stores that callback. SubscribeEvents attaches
 * handlers to the ClientService, CoreCalcService and CMDExpCalcService singletons and builds the
 * QuoteSubscriber used for quote requests. Each handler copies its incoming record into the
 * matching TALBERIA structure and hands it to Spi, so RegisterSpi has to run before any event can
 * arrive. SubscribeQuote sends one fast subscription per requested instrument through
 * ClientService, and OnDepthMarketData is attached to the subscriber object those requests carry.
 */
using System;
using System.Collections.Generic;

using Prironor.Business.Core.Services;
using CLRStrategyFrame;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;

using Prironor.Business.ExpCalc.Service;

using System.IO.Pipes;
using Google.Protobuf;
using System.Runtime.CompilerServices;

namespace QuoteAdapters
{
	/// <summary>
	/// 行情服务适配接口
	/// </summary>
	class MarketDataAdapter : CCLRMdAdapterApi, IQuoteSubscriber
	{
		#region 成员变量定义
		/// <summary>
		/// 行情服务回调接口
		/// </summary>
		public CCLRMdAdapterSpi Spi;

		/// <summary>
		/// Backing field for QuoteSubscriber. It stays null until SubscribeEvents creates it, and
		/// SubscribeQuote passes whatever it holds to ReqFastSubHq, so SubscribeEvents must run
		/// before SubscribeQuote.
		/// </summary>
		private QuoteSubscriber _quoteSubscriber;
		public QuoteSubscriber QuoteSubscriber
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _quoteSubscriber; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _quoteSubscriber = value; }
		}

		#endregion

		#region 实现CCLRMdAdapterApi的方法

		/// <summary>
		/// 注册行情服务回调接口
		/// </summary>
		/// <param name="mdAdapterSpi">行情服务回调接口</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterSpi(CCLRMdAdapterSpi mdAdapterSpi)
		{
			// Every callback handler below dereferences Spi without a null check, so this
			// registration must come before SubscribeEvents or any event delivery.
			Spi = mdAdapterSpi;
		}

		/// <summary>
		/// 初始化动作
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SubscribeEvents()
		{
			// Removing before adding keeps a single registration when SubscribeEvents runs more
			// than once; the same pairing is used for every event below.
			ClientService.GetInstance().CmdConnectStatusNotify -= OnCmdConnectStatus;
			ClientService.GetInstance().CmdConnectStatusNotify += OnCmdConnectStatus;

			// A new subscriber object replaces the previous one on each call, with its id resolved
			// from the configuration provider and high priority.
			QuoteSubscriber = new QuoteSubscriber
			{
                Subscriber = ConfigProvider.GetSubscriberId.Resolve(7072),
				Priority = SubscribePriority.High
			};
			// This subscriber is the one handed to ReqFastSubHq, and its depth-data event is
			// routed to OnDepthMarketData.
			QuoteSubscriber.OnRtnCalcDepthMarketDataNotify -= OnDepthMarketData;
			QuoteSubscriber.OnRtnCalcDepthMarketDataNotify += OnDepthMarketData;

			ClientService.GetInstance().ExchangeStatusNotify -= OnExchangeStatus;
			ClientService.GetInstance().ExchangeStatusNotify += OnExchangeStatus;

			CoreCalcService.GetInstance().OnRtnTradingAccountRiskNotify -= OnTradingAccountRisk;
			CoreCalcService.GetInstance().OnRtnTradingAccountRiskNotify += OnTradingAccountRisk;
			// OnHqSnapshot and OnDepthMarketData both build a TALBERIAMarketSnapshot and both
			// report through Spi.OnRtnMarketData, so the framework receives snapshots from both
			// sources through one callback.
			CMDExpCalcService.GetInstance().OnRtnDepthMarketDataNotify -= OnHqSnapshot;
			CMDExpCalcService.GetInstance().OnRtnDepthMarketDataNotify += OnHqSnapshot;
		}

		/// <summary>
		/// 合约快照订阅
		/// </summary>
		/// <param name="subscribe">订阅信息</param>
		/// <returns>小于0：失败；等于0：成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Int32 SubscribeTrade(List<TALBERIASubscribeTradeField> subscribe)
        {
            return 0;
        }

		/// <summary>
		/// 取消合约快照订阅 
		/// </summary>
		/// <param name="subscribe">订阅信息</param>
		/// <returns>小于0：失败；等于0：成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Int32 UnSubscribeTrade(List<TALBERIASubscribeTradeField> subscribe)
        {
            return 0;
        }

		/// <summary>
		/// 合约行情快照订阅
		/// </summary>
		/// <param name="subscribe">订阅信息</param>
		/// <returns>小于0：失败；等于0：成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Int32 SubscribeQuote(List<TALBERIASubscribeMarketField> subscribe)
		{
			// One request is sent per entry and the result of ReqFastSubHq is not examined; an
			// empty list sends nothing and the method still returns 0.
			foreach (TALBERIASubscribeMarketField field in subscribe)
			{
                ClientService.GetInstance().ReqFastSubHq(QuoteSubscriber, field.InstrumentID, field.ExchangeID);
			}

			return 0;
		}

		/// <summary>
		/// 取消合约行情快照订阅 
		/// </summary>
		/// <param name="subscribe">订阅信息</param>
		/// <returns>小于0：失败；等于0：成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Int32 UnSubscribeQuote(List<TALBERIASubscribeMarketField> subscribe)
        {
            return 0;
        }
		#endregion

		#region 回调处理方法

		/// <summary>
		/// 连接和断开的通知
		/// </summary>
		/// <param name="status">连接状态</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnCmdConnectStatus(ConnectStatus status)
        {
            // Status changes for other channels are ignored; within the command channel any
            // ApiStatus other than Connected is reported as a disconnect.
            if (status.SysEffect == ConstDefine.SystemEffect.CommandChannel)
            {
                if (status.ApiStatus == ApiStatus.Connected)
                {
                    Spi.OnCmdMdConnected();
                }
                else
                {
                    Spi.OnCmdMdDisConnected();
                }
            }
        }

        /// <summary>
        /// 快照Cmd
        /// </summary>
        /// <param name="field">快照</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDepthMarketData(Prironor.DataModel.TradeCalc.CalcDepthMarketData field)
        {
            // Copies the calculated depth record field for field. A few names differ (Volume to
            // TradeVolume, Turnover to TradeBalance, MinLimitOrderVolume to MinLimitedAmount,
            // PriceTick to TickSize), and DataType and InstrumentTradeStatus are narrowed to
            // sbyte.
            TALBERIAMarketSnapshot cmdMarket = new TALBERIAMarketSnapshot
            {
                DataType = (sbyte)field.DataType,
                TradingDay = field.TradingDay,
                ExchangeID = field.ExchangeID,
                InstrumentID = field.InstrumentID,
                LastPrice = field.LastPrice,
                PreSettlementPrice = field.PreSettlementPrice,
                PreOpenInterest = field.PreOpenInterest,
                PreClosePrice = field.PreClosePrice,
                OpenPrice = field.OpenPrice,
                HighestPrice = field.HighestPrice,
                LowestPrice = field.LowestPrice,
                TradeVolume = field.Volume,
                TradeBalance = field.Turnover,
                OpenInterest = field.OpenInterest,
                ClosePrice = field.ClosePrice,
                SettlementPrice = field.SettlementPrice,
                UpperLimitPrice = field.UpperLimitPrice,
                LowerLimitPrice = field.LowerLimitPrice,
                PreDelta = field.PreDelta,
                CurrDelta = field.CurrDelta,
                UpdateTime = field.UpdateTime,
                BidPrice1 = field.BidPrice1,
                BidVolume1 = field.BidVolume1,
                AskPrice1 = field.AskPrice1,
                AskVolume1 = field.AskVolume1,
                BidPrice2 = field.BidPrice2,
                BidVolume2 = field.BidVolume2,
                AskPrice2 = field.AskPrice2,
                AskVolume2 = field.AskVolume2,
                BidPrice3 = field.BidPrice3,
                BidVolume3 = field.BidVolume3,
                AskPrice3 = field.AskPrice3,
                AskVolume3 = field.AskVolume3,
                BidPrice4 = field.BidPrice4,
                BidVolume4 = field.BidVolume4,
                AskPrice4 = field.AskPrice4,
                AskVolume4 = field.AskVolume4,
                BidPrice5 = field.BidPrice5,
                BidVolume5 = field.BidVolume5,
                AskPrice5 = field.AskPrice5,
                AskVolume5 = field.AskVolume5,
                AveragePrice = field.AveragePrice,
                ProductID = field.ProductID,
                InstrumentTradeStatus = (SByte)field.InstrumentTradeStatus,
                MinLimitedAmount = field.MinLimitOrderVolume,
                TickSize = field.PriceTick
            };
            Spi.OnRtnMarketData(cmdMarket);
        }

        /// <summary>
        /// 合约行情快照Cmd
        /// </summary>
        /// <param name="field">快照</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnHqSnapshot(RspQryHQSnapshot field)
        {
            // The snapshot is created before the null check, so a null record still produces a
            // callback carrying a freshly constructed, unfilled snapshot.
            TALBERIAMarketSnapshot cmdMarket = new TALBERIAMarketSnapshot();

            if (field != null)
            {
                // Code maps to InstrumentID and ExchangeType to ExchangeID. Best ask and bid come
                // from SalePx/SaleAmount and BuyPx/BuyAmount rather than from the depth groups,
                // and the amounts are cast to Int32.
                cmdMarket.InstrumentID = field.Code;
                cmdMarket.ExchangeID = field.ExchangeType;
                cmdMarket.AskPrice1 = field.SalePx;
                cmdMarket.AskVolume1 = (Int32)field.SaleAmount;
                cmdMarket.BidPrice1 = field.BuyPx;
                cmdMarket.BidVolume1 = (Int32)field.BuyAmount;

                // Levels 2 to 5 are read from indexes 1 to 4 of the offer and bid groups, so index
                // 0 is not used here. Both groups need at least five entries, otherwise all of
                // levels 2 to 5 stay as constructed. For example, five offers and three bids leave
                // levels 2 to 5 unset on both sides, not only on the bid side.
                if (field.OfferGrp.Count >= 5 && field.BidGrd.Count >= 5)
                {
                    cmdMarket.AskPrice2 = field.OfferGrp[1].EntrustPx;
                    cmdMarket.AskVolume2 = (Int32)field.OfferGrp[1].EntrustCount;
                    cmdMarket.BidPrice2 = field.BidGrd[1].EntrustPx;
                    cmdMarket.BidVolume2 = (Int32)field.BidGrd[1].EntrustCount;
                    cmdMarket.AskPrice3 = field.OfferGrp[2].EntrustPx;
                    cmdMarket.AskVolume3 = (Int32)field.OfferGrp[2].EntrustCount;
                    cmdMarket.BidPrice3 = field.BidGrd[2].EntrustPx;
                    cmdMarket.BidVolume3 = (Int32)field.BidGrd[2].EntrustCount;
                    cmdMarket.AskPrice4 = field.OfferGrp[3].EntrustPx;
                    cmdMarket.AskVolume4 = (Int32)field.OfferGrp[3].EntrustCount;
                    cmdMarket.BidPrice4 = field.BidGrd[3].EntrustPx;
                    cmdMarket.BidVolume4 = (Int32)field.BidGrd[3].EntrustCount;
                    cmdMarket.AskPrice5 = field.OfferGrp[4].EntrustPx;
                    cmdMarket.AskVolume5 = (Int32)field.OfferGrp[4].EntrustCount;
                    cmdMarket.BidPrice5 = field.BidGrd[4].EntrustPx;
                    cmdMarket.BidVolume5 = (Int32)field.BidGrd[4].EntrustCount;
                }
               
                // Prices are copied unchanged. BusinessAmount is cast to Int32 for TradeVolume,
                // while HoldAmount goes into OpenInterest as it is.
                cmdMarket.LastPrice = field.LastPx;
                cmdMarket.OpenPrice = field.OpenPx;
                cmdMarket.HighestPrice = field.HighPx;
                cmdMarket.LowestPrice = field.LowPx;
                cmdMarket.AveragePrice = field.AvgPx;
                cmdMarket.TradeVolume = (Int32)field.BusinessAmount;
                cmdMarket.OpenInterest = field.HoldAmount;
                cmdMarket.UpperLimitPrice = field.UpPx;
                cmdMarket.LowerLimitPrice = field.DownPx;
                cmdMarket.PreClosePrice = field.PreClosePx;
                cmdMarket.ClosePrice = field.ClosePx;
                cmdMarket.PreSettlementPrice = field.PrevSettlement;
                cmdMarket.SettlementPrice = field.Settlement;
                cmdMarket.PreOpenInterest = field.PreOpenInterest;
            }

            Spi.OnRtnMarketData(cmdMarket);
        }

        /// <summary>
        /// 合约交易状态
        /// </summary>
        /// <param name="field">交易状态</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnExchangeStatus(RspExchangeStatus field)
        {
            // ExchangeType, CodeType and Code fill the exchange, product and instrument IDs, and
            // both status values are narrowed to sbyte.
            TALBERIAInstrumentStatusField cmdExchangeStatus = new TALBERIAInstrumentStatusField();
            cmdExchangeStatus.ExchangeID = field.ExchangeType;
            cmdExchangeStatus.ProductID = field.CodeType;
            cmdExchangeStatus.InstrumentID = field.Code;
            cmdExchangeStatus.TradingFlag = (sbyte)field.EnTradeFlag;

            cmdExchangeStatus.InstrumentTradeStatus = (sbyte)field.ExchStatus;

            Spi.OnRtnInstrumentStatus(cmdExchangeStatus);
        }

        /// <summary>
        /// 交易账户风控
        /// </summary>
        /// <param name="field">风控</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnTradingAccountRisk(Prironor.DataModel.TradeCalc.CalcTradingAccountRisk field)
        {
            // FundAccount becomes AccountID. The other identifiers keep their names, and the two
            // flags are narrowed to sbyte before the record goes to Spi.
            TALBERIARtnTradingAccountRiskField cmdRisk = new TALBERIARtnTradingAccountRiskField();
            cmdRisk.AccountID = field.FundAccount;
            cmdRisk.ExchangeID = field.ExchangeID;
            cmdRisk.ProductID = field.ProductID;
            cmdRisk.InstrumentID = field.InstrumentID;
            cmdRisk.TradingRiskID = field.TradingRiskID;
            cmdRisk.RiskFlag = (sbyte)field.RiskFlag;
            cmdRisk.TradingRiskType = (sbyte)field.TradingRiskType;
            cmdRisk.RiskContent = field.RiskContent;

            Spi.OnRtnTradingAccountRisk(cmdRisk);
        }
		#endregion
	}
}
