/*
 * Subscribes to several market-data push feeds through h5Adapter: new bond orders and trades,
 * remaining amounts, commodity market orders, post-close fixed-price quotes, and HKVCM and HKCAS
 * quotes. Each pushed native record is converted into a model object and published through a
 * base-class event. A public override resolves the market number through MarketRegistry, usually
 * after checking that the market is in MKT_INITIALIZED status. It then calls an Interal_ helper,
 * which hands h5Adapter a receive delegate. New bond records do not go straight to subscribers:
 * they pass through two BlockingCollection queues drained by background threads that the
 * constructor starts. Every other callback raises its event directly on the thread that invoked
 * it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Alnonex.Framework.Communication;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.QuoteAdapter.H5ApiImpl.Common;
using QUABERIX.QuoteAdapter.QuoteCommon;
using h5apiCharp;
using System.Runtime.CompilerServices;
using HSUCF.Log;
using MarketCatalog;
using ModelConverters;

namespace QUABERIX.QuoteAdapter.H5ApiImpl
{
    public partial class ApiQuoteAdapter : VirtualQuoteBase
    {
        //新债挂单播发
        public override int SubscribeNewBondMktOrderHQ(IList<QuoteCode> products, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            // An empty list subscribes nothing and returns -1, the same value used below when the
            // market status check fails.
            if(products.Any())
            {
                // The first product's MarketCode sets the market for the whole list, so every code
                // is sent to that one market number whatever its own MarketCode says.
                string marketCode = products.FirstOrDefault().MarketCode;
                // The feed is only called while the market is in MKT_INITIALIZED status. Otherwise
                // the market and all requested codes are logged and -1 is returned.
                if(!MarketRegistry.IsCodeInStatus(marketCode, MarketStatus.MKT_INITIALIZED))
                {
                    QuoteAdapterLogger.Logger.LogInfo("市场状态非交易中, 不发起订阅:" + marketCode + "  QuoteCodes:" + string.Join(";", products.Select(x => x.ProdCode)) + ";  trace:");
                    return -1;
                }
                var market = MarketRegistry.GetMktCode(marketCode);
                // Only the ProdCode strings reach the feed. The feed's own return value is passed
                // straight back to the caller.
                return Interal_SubscribeNewBondMktOrderHQ(subType, products.Select(x => x.ProdCode).ToArray(), market);
            }
            return -1;
        }

        private int Interal_SubscribeNewBondMktOrderHQ(SubscribeType subType, string[] products, int market)
        {
            // ApiSubTypeHelper maps the SubscribeType to the feed's action, so this one path
            // serves adds and any other subscribe type. A new RecvNewBondMktOrderHQ delegate
            // wrapping RxNewBondMktOrderHqMessage is created on each call.
            return h5Adapter.SubNewBondMktOrderHq(ApiSubTypeHelper.ToSubAction(subType), products, market, new RecvNewBondMktOrderHQ(RxNewBondMktOrderHqMessage));
        }

        /// <summary>
        /// Runs on the feed's callback thread and only converts and enqueues, returning 0 at once.
        /// Subscribers are reached later from marketOrderThread in
        /// PublishNewBondMktOrderCollection, so their handlers never run inside this callback.
        /// </summary>
        private int RxNewBondMktOrderHqMessage(int market, int length, CUhqINewBondHq msg)
        {
            // The market code stamped on the order comes from the callback's market number, not
            // from the subscribed QuoteCode.
            var marketCode = MarketRegistry.GetInstrumentCode(market, 0);
            var mktOrder = SnapshotExtensions.ToNewBondMarketOrder(msg, marketCode);
            // The queue is created without a capacity in the constructor, so Add does not wait for
            // the consumer. Add is safe to call from several feed threads at once.
            marketOrderQueue.Add(mktOrder);
            return 0;
        }
        //新债成交播发
        public override int SubscribeNewBondTransHQ(IList<QuoteCode> products, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            if (products.Any())
            {
                // Same rule as the order subscription: the first product's market is used for the
                // whole list, and an empty list returns -1.
                string marketCode = products.FirstOrDefault().MarketCode;
                // Returns -1 without calling the feed when the market is not in MKT_INITIALIZED
                // status.
                if(!MarketRegistry.IsCodeInStatus(marketCode, MarketStatus.MKT_INITIALIZED))
                {
                    QuoteAdapterLogger.Logger.LogInfo("市场状态非交易中, 不发起订阅:" + marketCode + "  QuoteCodes:" + string.Join(";", products.Select(x => x.ProdCode)) + ";  trace:");
                    return -1;
                }
                var market = MarketRegistry.GetMktCode(marketCode);
                return Interal_SubscribeNewBondTransHQ(subType, products.Select(x => x.ProdCode).ToArray(), market);
            }
            return -1;
        }

        private int Interal_SubscribeNewBondTransHQ(SubscribeType subType, string[] products, int market)
        {
            // The trade feed gets its own delegate type, which wraps RxNewBondTransHqMessage.
            return h5Adapter.SubNewBondTransHq(ApiSubTypeHelper.ToSubAction(subType), products, market, new RecvNewBondTransHQ(RxNewBondTransHqMessage));
        }

        /// <summary>
        /// Converts the trade and enqueues it for transPumpThread, which raises the event from
        /// PublishNewBondTransCollection. Returning 0 immediately keeps the feed callback short.
        /// </summary>
        private int RxNewBondTransHqMessage(int market, int length, CUhqINewBondTransHq msg)
        {
            var marketCode = MarketRegistry.GetInstrumentCode(market, 0);
            var transRecord = SnapshotExtensions.ToNewBondTranscationInfo(msg, marketCode);
            // The queue has no capacity limit, so this Add never blocks the feed thread.
            newBondTransQueue.Add(transRecord);
            return 0;
        }

        #region override functions

        //额度信息
        public override void SubscribeRemainAmountHQ(string marketCode, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            // The status check and the subscription run on a thread-pool task, so the caller
            // returns at once. A failed check is only logged, and the feed's return value is
            // discarded, so the caller never sees either outcome.
            Task.Factory.StartNew(() =>
            {
                if (!MarketRegistry.IsCodeInStatus(marketCode, MarketStatus.MKT_INITIALIZED))
                {
                    // A full stack trace is logged so the log shows which caller asked for a
                    // market that was not ready.
                    QuoteAdapterLogger.Logger.LogInfo("市场状态非交易中, 不发起订阅:" + marketCode + "   trace:" + new System.Diagnostics.StackTrace().ToString());
                    return;
                }

                int iMarketNo = MarketRegistry.GetMktCode(marketCode);

                Interal_SubscribeUnitRemainAmountHq(subType, iMarketNo, 0); // 0:不自动推送 1：自动推送
            });
        }

        private int Interal_SubscribeUnitRemainAmountHq(SubscribeType type, int marketNo, int autoPull)
        {
            // Unlike the new bond path, the received data is published directly from
            // RecvRemainAmountSUBMessage, with no queue in between.
            return h5Adapter.SubRemainAmount(ApiSubTypeHelper.ToSubAction(type), marketNo, autoPull, new RecvRemainAmountHQ(RecvRemainAmountSUBMessage));
        }

        /// <summary>
        /// Builds one RemainAmountSnapshot per push and raises it on the feed's callback thread. An
        /// exception thrown by a subscriber therefore surfaces inside this callback.
        /// </summary>
        private int RecvRemainAmountSUBMessage(int market, int count, CUhqIRemainAmountHq rev_info)
        {
            string marketCode = MarketRegistry.GetInstrumentCode(market, 0);
            var snap = new RemainAmountSnapshot();
            // MarketNo is copied from the message itself, while MarketCode is looked up from the
            // callback's market argument.
            snap.MarketNo = rev_info.GetMarketNo();
            snap.MarketCode = marketCode;

            decimal amount;
            // The native value is formatted to text and parsed back as decimal. If the text does
            // not parse, ThresholdAmount keeps its default instead of raising an error. The same
            // rule applies to every TryParse below.
            if (decimal.TryParse(rev_info.GetThresholdAmount().ToString(), out amount))
            {
                snap.ThresholdAmount = amount;
            }

            decimal posAmount;
            if (decimal.TryParse(rev_info.GetPosAmt().ToString(), out posAmount))
            {
                snap.PosAmount = posAmount;
            }
            snap.AmountStatus = rev_info.GetAmountStatus();
            snap.TradeStatus = rev_info.GetTradeStatus();

            // Raised only after all fields are set, so subscribers always get a complete snapshot.
            RaiseOnRemainAmountPublished(this, snap);

            return 0;
        }


        /// <summary>
        /// When clientId is "GDSypc", the whole request goes to SubscribeSpotStocks and the code
        /// below is skipped. Otherwise function 165 is subscribed, with results delivered to
        /// RecvGDSYSubMessage.
        /// </summary>
        private int MultiStockSub(SubscribeType type, int iMarketNo, string[] pProductCode)
        {
            if (clientId == "GDSypc")
            {

                return SubscribeSpotStocks(type, iMarketNo, pProductCode);
            }

            // A one-element function array is passed by ref, with the count argument 1 matching
            // its length.
            int[] iFuctionarry = new int[1];
            iFuctionarry[0] = 165;

            // Two or more codes go through SubStockEx as one array. Otherwise SubStock gets the
            // first code, which is null when the array is empty.
            if (pProductCode.Length > 1)
            {
                return h5Adapter.SubStockEx(SubAttribute.ATTR_DEFAULT, ApiSubTypeHelper.ToSubAction(type), iMarketNo,
                    iMarketNo, pProductCode, 1, ref iFuctionarry, RecvGDSYSubMessage, true);
            }
            else
            {
                return h5Adapter.SubStock(SubAttribute.ATTR_DEFAULT, ApiSubTypeHelper.ToSubAction(type), iMarketNo,
                    iMarketNo, pProductCode.FirstOrDefault(), 1, ref iFuctionarry, RecvGDSYSubMessage, true);
            }
        }

        //商品期货市场播发
        public override void SubscribeCommodityMarketHQ(string marketCode, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            // Same fire-and-forget pattern as SubscribeRemainAmountHQ: the status failure is only
            // logged, and the subscription result is dropped inside the task.
            Task.Factory.StartNew(() =>
            {
                if (!MarketRegistry.IsCodeInStatus(marketCode, MarketStatus.MKT_INITIALIZED))
                {
                    QuoteAdapterLogger.Logger.LogInfo("市场状态非交易中, 不发起订阅:" + marketCode + "   trace:" + new System.Diagnostics.StackTrace().ToString());
                    return;
                }
                int iMarketNo = MarketRegistry.GetMktCode(marketCode);

                Interal_SubscribeCommodityMarketHq(subType, iMarketNo);
            });
        }

        private int Interal_SubscribeCommodityMarketHq(SubscribeType type, int market)
        {
            // Subscribes only function 101 for the whole market. No product codes are involved.
            int[] pFuncNo = new int[1] { 101 };
            return h5Adapter.SubCommodityMarket(ApiSubTypeHelper.ToSubAction(type), market, pFuncNo, Recv_SubCommodityMarketHandler);

        }

        /// <summary>
        /// Each push becomes one list of CommodityOrder, published in a single event on the feed
        /// thread.
        /// </summary>
        private int Recv_SubCommodityMarketHandler(CH5IMarketOverview pMarketOverview, int iSize, int[] pFuncNo, int iMarket)
        {
            CH5IXYJYOrder cache = pMarketOverview.GetXYJYOrderCache();
            // The cache is read by index from 0 to iCount - 1. A count of 0 skips the loop, and an
            // empty list is still raised.
            int iCount = cache.GetXYZROrderCount(); //总个数
            int type = pMarketOverview.GetMarketType();

            var commodityOrderList = new List<CommodityOrder>();

            for (int i = 0; i < iCount; i++)
            {
                CH5IXYJYOrderUnit pOther = cache.GetXYZROrderByIndex(i);

                var order = new CommodityOrder();
                // Every order in this push gets the same market code, derived from the overview's
                // market type rather than from the iMarket argument.
                order.MarketCode = MarketRegistry.GetExchangeCode(type);
                order.ProdCode = pOther.GetReportCode();
                order.RecordNo = pOther.GetRecordNo();
                order.ReportSeat = pOther.GetReportSeat();

                decimal price;
                // Price and amount use the text round trip. A value that fails to parse leaves
                // that order's field at its default, and the order is still added.
                if (decimal.TryParse(pOther.GetEntrustPrice().ToString(), out price))
                {
                    order.EntrustPrice = price;
                }

                decimal amount;
                if (decimal.TryParse(pOther.GetEntrustAmount().ToString(), out amount))
                {
                    order.EntrustAmount = amount;
                }

                order.TransactDate = pOther.GetTransactDate();
                order.TransactTime = pOther.GetTransactTime();
                order.Side = pOther.GetSide();
                order.ContactInfo = pOther.GetContactInfo();
                order.TransType = pOther.GetTransType();
                order.ConfirmID = pOther.GetConfirmID();
                order.BulkunderweightFlag = pOther.GetBulkunderweightFlag();
                order.ExecType = pOther.GetExecType();

                commodityOrderList.Add(order);
            }

            // One event per push carries every order from the cache.
            RaiseOnCommodityOrderPublished(this, commodityOrderList);

            return 0;
        }


        //沪深盘后定价固定价格交易
        public override void SubscribeHSPostQuoteByMarket(string marketCode, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            // Runs on a thread-pool task like the other market-level subscriptions, so the caller
            // gets no result.
            Task.Factory.StartNew(() =>
            {
                if (!MarketRegistry.IsCodeInStatus(marketCode, MarketStatus.MKT_INITIALIZED))
                {
                    QuoteAdapterLogger.Logger.LogInfo("市场状态非交易中, 不发起订阅:" + marketCode + "   trace:" + new System.Diagnostics.StackTrace().ToString());
                    return;
                }

                var iMarketNo = MarketRegistry.GetMktCode(marketCode);

                Interal_SubscribeHSAllPostQuoteHq(subType, iMarketNo);
            });
        }

        private int Interal_SubscribeHSAllPostQuoteHq(SubscribeType type, int market)
        {
            // Market 257 subscribes function 102 only, and market 258 subscribes 107, 108 and 156.
            // Any other market number makes no feed call and returns 0. The 999 and -1 arguments
            // are passed to the feed as they stand.
            if (market == 257)
            {
                int[] pFuncNo = new int[1] { 102 };
                return h5Adapter.SubHSPostQuoteByMarket(ApiSubTypeHelper.ToSubAction(type), 999, market, pFuncNo, RecvHSPostQuoteMarketHQ, -1);
            }
            else if (market == 258)
            {
                int[] pFuncNo = new int[3] { 107, 108, 156 };
                return h5Adapter.SubHSPostQuoteByMarket(ApiSubTypeHelper.ToSubAction(type), 999, market, pFuncNo, RecvHSPostQuoteMarketHQ, -1);
            }
            return 0;
        }

        /// <summary>
        /// One push produces one QuotePostSnapshot. Each function id in pFunctionArray fills its
        /// own section, so a push with several ids fills several sections of the same snapshot. Ids
        /// outside the switch are skipped, and their sections stay unset.
        /// </summary>
        private int RecvHSPostQuoteMarketHQ(CH5IStockInfo pInfo, int[] pFunctionArray)
        {
            CH5IStockInitInfo info = pInfo.GetInItInfo();
            // The market is read from the stock's init info, not from the subscription.
            int market = info.GetMkt();
            var snap = new QuotePostSnapshot();
            snap.ProdCode = info.GetStockCode();
            snap.MarketCode = MarketRegistry.GetExchangeCode(market);
            snap.Name = info.GetStockName();

            // The array is iterated in the order given. A repeated id rebuilds and overwrites the
            // same section.
            foreach (int iFunctionId in pFunctionArray)
            {
                switch (iFunctionId)
                {
                    //102	沪市盘后定价行情 
                    // 156	深市盘后定价行情
                    // 107 深市创业板盘后定价行情
                    // 108 深市创业板盘后定价行情
                    case 102:
                        {
                            // Function 102 is mapped inline into SHPostPriceQuote, which, unlike
                            // the Shenzhen converters, has BuyVolume and SellVolume fields.
                            CUhqISHPHDJHQ shData = pInfo.GetShPhdjHq();
                            var SHPostPriceQuote = new SHPostPriceQuote();
                            decimal businessAmount;
                            if (decimal.TryParse(shData.GetBusinessAmount().ToString(), out businessAmount))
                            {
                                SHPostPriceQuote.BusinessAmount = businessAmount;
                            }

                            decimal businessBalance;
                            if (decimal.TryParse(shData.GetBusinessBalance().ToString(), out businessBalance))
                            {
                                SHPostPriceQuote.BusinessBalance = businessBalance;
                            }

                            decimal closePrice;
                            if (decimal.TryParse(shData.GetClosePrice().ToString(), out closePrice))
                            {
                                SHPostPriceQuote.ClosePrice = closePrice;
                            }

                            decimal buyVolume;
                            if (decimal.TryParse(shData.GetBuyVolume().ToString(), out buyVolume))
                            {
                                SHPostPriceQuote.BuyVolume = buyVolume;
                            }

                            decimal sellVolume;
                            if (decimal.TryParse(shData.GetSellVolume().ToString(), out sellVolume))
                            {
                                SHPostPriceQuote.SellVolume = sellVolume;
                            }

                            SHPostPriceQuote.TradingPhaseCode = shData.GetTradingPhaseCode();
                            SHPostPriceQuote.AbsoluteTimeStamp = shData.GetAbsoluteTimeStamp();
                            SHPostPriceQuote.InitDate = shData.GetInitDate();

                            snap.SHPostPriceQuote = SHPostPriceQuote;
                        }
                        break;
                    case 107:// 深市创业板盘后定价行情
                        {
                            CUhqISzSpjPHDJHQ szData = pInfo.GetSzSpjPHDJHQ();
                            // Function 107 fills SZPostClosePriceLargeQuote through
                            // ExchangeZpjdCpjData.
                            var shPostCpPriceQuote = ExchangeZpjdCpjData(szData);
                            snap.SZPostClosePriceLargeQuote = shPostCpPriceQuote;
                        }
                        break;
                    case 108:
                        {
                            CUhqISzCjlPHDJHQ szcjData = pInfo.GetSzCjlPHDJHQ();
                            // Function 108 uses a different native type but the same
                            // SZPostPriceQuote shape, stored in SZPostWAvgPriceQuote.
                            var shPostCpPriceQuote = ExchangeHipjData(szcjData);
                            snap.SZPostWAvgPriceQuote = shPostCpPriceQuote;
                        }
                        break;
                    case 156:
                        {

                            CUhqISzPHDJHQ szData = pInfo.GetSzPHDJHQ();
                            // Function 156 uses the only converter that also fills
                            // BusinessBalance.
                            var dataVO = ExchangeShZpjsjdData(szData);
                            snap.SZPostClosePriceQuote = dataVO;
                        }
                        break;

                }


            }

            // Raised even when no id matched, in which case only code, market and name are set.
            RaiseOnHSPostQuotePublished(this, snap);

            return 0;
        }

        /// <summary>
        /// Maps one CUhqISzSpjPHDJHQ into SZPostPriceQuote. ClosePrice comes from GetReferPrice,
        /// and BusinessBalance is not set. The zero initialisers have no effect, because TryParse
        /// writes each out variable, and only a successful parse is copied to the quote.
        /// </summary>
        private SZPostPriceQuote ExchangeZpjdCpjData(CUhqISzSpjPHDJHQ stockInfo)
        {
            var shPostPriceQuote = new SZPostPriceQuote();
            decimal preClosePrice = 0;
            decimal tradeCount = 0;
            decimal businessAmount = 0;
            decimal closePrice = 0;
            decimal buyAmount = 0;
            decimal sellAmount = 0;

            if (decimal.TryParse(stockInfo.GetPrevClosePx().ToString(), out preClosePrice))
            {
                shPostPriceQuote.PreClosePrice = preClosePrice;//pre_closed_price 前收价
            }

            if (decimal.TryParse(stockInfo.GetNumTrades().ToString(), out tradeCount))
            {
                shPostPriceQuote.TradeNum = tradeCount;//笔数
            }

            if (decimal.TryParse(stockInfo.GetTotalVolumeTrade().ToString(), out businessAmount))
            {
                shPostPriceQuote.BusinessAmount = businessAmount;//业务数量
            }

            if (decimal.TryParse(stockInfo.GetReferPrice().ToString(), out closePrice))
            {
                shPostPriceQuote.ClosePrice = closePrice;//closing_price
            }

            if (decimal.TryParse(stockInfo.GetBuyAmount().ToString(), out buyAmount))
            {
                shPostPriceQuote.BuyAmount = buyAmount;//买入笔数
            }

            if (decimal.TryParse(stockInfo.GetSaleAmount().ToString(), out sellAmount))
            {
                shPostPriceQuote.SellAmount = sellAmount;//卖出笔数
            }

            shPostPriceQuote.TradingPhaseCode = stockInfo.GetTradingPhaseCode();// trading_phase_code 交易状态代码
            shPostPriceQuote.AbsoluteTimeStamp = stockInfo.GetAbsoluteTimeStamp();
            shPostPriceQuote.InitDate = stockInfo.GetInitDate();
            return shPostPriceQuote;
        }

        /// <summary>
        /// Field-for-field the same mapping as ExchangeZpjdCpjData, but over CUhqISzCjlPHDJHQ. A
        /// change to one mapping has to be repeated in the other to keep the two sections alike.
        /// </summary>
        private SZPostPriceQuote ExchangeHipjData(CUhqISzCjlPHDJHQ stockInfo)
        {
            var shPostPriceQuote = new SZPostPriceQuote();
            decimal preClosePrice = 0;
            decimal tradeCount = 0;
            decimal businessAmount = 0;
            decimal closePrice = 0;
            decimal buyAmount = 0;
            decimal sellAmount = 0;

            if (decimal.TryParse(stockInfo.GetPrevClosePx().ToString(), out preClosePrice))
            {
                shPostPriceQuote.PreClosePrice = preClosePrice;//pre_closed_price 前收价
            }

            if (decimal.TryParse(stockInfo.GetNumTrades().ToString(), out tradeCount))
            {
                shPostPriceQuote.TradeNum = tradeCount;//笔数
            }

            if (decimal.TryParse(stockInfo.GetTotalVolumeTrade().ToString(), out businessAmount))
            {
                shPostPriceQuote.BusinessAmount = businessAmount;//业务数量
            }

            if (decimal.TryParse(stockInfo.GetReferPrice().ToString(), out closePrice))
            {
                shPostPriceQuote.ClosePrice = closePrice;//closing_price
            }

            if (decimal.TryParse(stockInfo.GetBuyAmount().ToString(), out buyAmount))
            {
                shPostPriceQuote.BuyAmount = buyAmount;//买入笔数
            }

            if (decimal.TryParse(stockInfo.GetSaleAmount().ToString(), out sellAmount))
            {
                shPostPriceQuote.SellAmount = sellAmount;//卖出笔数
            }

            shPostPriceQuote.TradingPhaseCode = stockInfo.GetTradingPhaseCode();// trading_phase_code 交易状态代码
            shPostPriceQuote.AbsoluteTimeStamp = stockInfo.GetAbsoluteTimeStamp();
            shPostPriceQuote.InitDate = stockInfo.GetInitDate();
            return shPostPriceQuote;
        }

        /// <summary>
        /// Same mapping as the other two Shenzhen converters, plus BusinessBalance taken from
        /// GetTotalValueTrade. Only this converter fills that field.
        /// </summary>
        private SZPostPriceQuote ExchangeShZpjsjdData(CUhqISzPHDJHQ stockInfo)
        {
            var shPostPriceQuote = new SZPostPriceQuote();
            decimal preClosePrice = 0;
            decimal tradeCount = 0;
            decimal businessAmount = 0;
            decimal businessBalance = 0;
            decimal closePrice = 0;
            decimal buyAmount = 0;
            decimal sellAmount = 0;

            if (decimal.TryParse(stockInfo.GetPrevClosePx().ToString(), out preClosePrice))
            {
                shPostPriceQuote.PreClosePrice = preClosePrice;//pre_closed_price 前收价
            }

            if (decimal.TryParse(stockInfo.GetNumTrades().ToString(), out tradeCount))
            {
                shPostPriceQuote.TradeNum = tradeCount;//笔数
            }

            if (decimal.TryParse(stockInfo.GetTotalVolumeTrade().ToString(), out businessAmount))
            {
                shPostPriceQuote.BusinessAmount = businessAmount;//业务数量
            }

            if (decimal.TryParse(stockInfo.GetTotalValueTrade().ToString(), out businessBalance))
            {
                shPostPriceQuote.BusinessBalance = businessBalance;//业务余额 total_value_traded 交易总金额
            }

            if (decimal.TryParse(stockInfo.GetReferPrice().ToString(), out closePrice))
            {
                shPostPriceQuote.ClosePrice = closePrice;//产品最近成交价格
            }

            if (decimal.TryParse(stockInfo.GetBuyAmount().ToString(), out buyAmount))
            {
                shPostPriceQuote.BuyAmount = buyAmount;//买入总量
            }

            if (decimal.TryParse(stockInfo.GetSaleAmount().ToString(), out sellAmount))
            {
                shPostPriceQuote.SellAmount = sellAmount;//卖出总量
            }

            shPostPriceQuote.TradingPhaseCode = stockInfo.GetTradingPhaseCode();// trading_phase_code 交易状态代码
            shPostPriceQuote.AbsoluteTimeStamp = stockInfo.GetAbsoluteTimeStamp();
            shPostPriceQuote.InitDate = stockInfo.GetInitDate();
            return shPostPriceQuote;
        }


        //港股通
        public override void SubscribeHKVCM(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            // Subscribes a single code on a thread-pool task. No market status check is made here,
            // and the feed's return value is dropped.
            Task.Factory.StartNew(() =>
            {
                var recvByteArray = H5SubscribeFunctions.H5_HKVCM;

                // The function list depends on clientId. With the constructor's empty clientId,
                // the default H5_HKVCM list is used.
                if (clientId == "HSypc")
                {
                    recvByteArray = H5SubscribeFunctions.H5_HSHKVCM_SHL2_BuySell;
                }
                var iMarketNo = MarketRegistry.GetMktCode(productKey.MarketCode);

                // The chosen array's Length is passed as the function count, and the array goes in
                // by ref.
                h5Adapter.SubStockEx(Alnonex.Framework.Communication.SubAttribute.ATTR_DEFAULT,
              ApiSubTypeHelper.ToSubAction(subType), iMarketNo, iMarketNo, new[] { productKey.ProdCode },
              recvByteArray.Length, ref recvByteArray, HKCommG10RecvMessage, true);
            });
        }

        //港股通
        public override void SubscribeHKVCM(IList<QuoteCode> productKeys, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            // An empty list returns before any task is started.
            if (productKeys?.Count == 0)
            {
                return;
            }

            Task.Factory.StartNew(() =>
            {
                var recvByteArray = H5SubscribeFunctions.H5_HKVCM;

                if (clientId == "HSypc")
                {
                    recvByteArray = H5SubscribeFunctions.H5_HSHKVCM_SHL2_BuySell;
                }

                // Codes are grouped by MarketCode, with one SubStockEx call per group. Unlike the
                // new bond subscriptions, mixed-market lists therefore reach each code's own
                // market number.
                foreach (var marketGroup in productKeys.GroupBy(x => x.MarketCode))
                {
                    var iMarketNo = MarketRegistry.GetMktCode(marketGroup.Key);

                    // Because recvByteArray is passed by ref, whatever one call leaves in the
                    // variable is what the next group's call receives.
                    h5Adapter.SubStockEx(Alnonex.Framework.Communication.SubAttribute.ATTR_DEFAULT,
                  ApiSubTypeHelper.ToSubAction(subType), iMarketNo, iMarketNo, marketGroup.Select(x => x.ProdCode).ToArray(),
                  recvByteArray.Length, ref recvByteArray, HKCommG10RecvMessage, true);
                }
            });
        }

        /// <summary>
        /// 港股通报价+擦价单元数据统一处理
        /// </summary>
        private int HKCommG10RecvMessage(IStockInfo info, int market, int iFunctionCount, ref int[] iFunctionNo, int t)
        {
            // Every push is turned into a snapshot with the flag set to true. A null result means
            // nothing is published.
            var hkCommonSnap = SnapshotExtensions.BuildHkvcmSnapshot(info, true);

            if (hkCommonSnap != null)
            {
                base.RaiseOnHKVCMQuotePublished(this, hkCommonSnap);
            }

            return 0;
        }


        //港股AB
        public override void SubscribeHKCAS(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            // The default list is also H5_HKVCM, but "HSypc" switches to H5_HSHK_PreMarket instead
            // of the buy/sell list used for HKVCM. Results go to RecvH5HKCAStockInfo.
            Task.Factory.StartNew(() =>
            {
                var recvByteArray = H5SubscribeFunctions.H5_HKVCM;

                if (clientId == "HSypc")
                {
                    recvByteArray = H5SubscribeFunctions.H5_HSHK_PreMarket;
                }
                var iMarketNo = MarketRegistry.GetMktCode(productKey.MarketCode);

                h5Adapter.SubStockEx(Alnonex.Framework.Communication.SubAttribute.ATTR_DEFAULT,
              ApiSubTypeHelper.ToSubAction(subType), iMarketNo, iMarketNo, new[] { productKey.ProdCode },
              recvByteArray.Length, ref recvByteArray, RecvH5HKCAStockInfo, true);
            });
        }

        //港股AB
        public override void SubscribeHKCAS(IList<QuoteCode> productKeys, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            if (productKeys?.Count == 0)
            {
                return;
            }

            Task.Factory.StartNew(() =>
            {
                // The same clientId switch as the single-code HKCAS subscription.
                var recvByteArray = H5SubscribeFunctions.H5_HKVCM;

                if (clientId == "HSypc")
                {
                    recvByteArray = H5SubscribeFunctions.H5_HSHK_PreMarket;
                }

                // Grouping by market works as in SubscribeHKVCM, with one feed call per distinct
                // MarketCode.
                foreach (var marketGroup in productKeys.GroupBy(x => x.MarketCode))
                {
                    var iMarketNo = MarketRegistry.GetMktCode(marketGroup.Key);

                    h5Adapter.SubStockEx(Alnonex.Framework.Communication.SubAttribute.ATTR_DEFAULT,
                  ApiSubTypeHelper.ToSubAction(subType), iMarketNo, iMarketNo, marketGroup.Select(x => x.ProdCode).ToArray(),
                  recvByteArray.Length, ref recvByteArray, RecvH5HKCAStockInfo, true);
                }
            });
        }

        /// <summary>
        /// 港股AB
        /// </summary>
        private int RecvH5HKCAStockInfo(IStockInfo info, int market, int iFunctionCount, ref int[] iFunctionNo, int t)
        {
            // Only the first function id decides how the snapshot is built. An empty array
            // publishes nothing and still returns 0.
            if (iFunctionNo.Count() > 0)
            {
                int functionId = iFunctionNo[0];
                var hkCASnap = SnapshotExtensions.BuildHkcasSnapshot(info, functionId);
                // BuildHkcasSnapshot may return null, and then no event is raised.
                if(hkCASnap != null)
                {
                    base.RaiseOnHKCASQuotePublished(this, hkCASnap);
                }
            }
            return 0;
        }

        /// <summary>
        /// Bound in the constructor, this relays parsing errors from H5Adapter to subscribers of
        /// the base-class event.
        /// </summary>
        private void OnParsingExceptionOccurred(QuoteParsingException exception)
        {
            base.RaiseOnParsingExceptionOccurred(this, exception);
        }

        #endregion

        /// <summary>
        /// Creates all shared collections and caches, then starts the two new bond pump threads
        /// before binding the parsing-error relay.
        /// </summary>
        public ApiQuoteAdapter()
        {
            callbacksByCode = new ConcurrentDictionary<QuoteCode, Action<string, string, IList<TrendInfo>>>();
            serverList = new List<ServerInfo>();
            marketSnaps = new List<MarketSnap>();
            // An empty clientId means no client-specific branch applies until clientId is set
            // elsewhere.
            clientId = "";
            configNodes = new List<XElement>();
            marketIdCache = new Dictionary<string, List<int>>();
            // Both queues are assigned before their threads start, because each thread begins
            // enumerating its queue field as soon as Start is called.
            newBondTransQueue = new BlockingCollection<NewBondTranscationInfo>();
            marketOrderQueue = new BlockingCollection<NewBondMarketOrder>();
            connectionState = 2;
            transPumpThread = new Thread(PublishNewBondTransCollection);
            // Background threads do not keep the process alive once the foreground threads have
            // ended.
            transPumpThread.IsBackground = true;
            transPumpThread.Start();
            marketOrderThread = new Thread(PublishNewBondMktOrderCollection);
            marketOrderThread.IsBackground = true;
            marketOrderThread.Start();
            // Each constructed adapter binds its own OnParsingExceptionOccurred through this
            // static H5Adapter call.
            Alnonex.Framework.Communication.H5Adapter.BindOnParsingExceptionOccurred(OnParsingExceptionOccurred);
        }

        /// <summary>
        /// GetConsumingEnumerable blocks while the queue is empty and yields items in the order
        /// they were added. The loop ends only if adding is marked complete.
        /// </summary>
        private void PublishNewBondTransCollection()
        {
            foreach (var transactionInfo in newBondTransQueue.GetConsumingEnumerable())
            {
                // Each event is raised inside its own try, so a throwing subscriber is logged and
                // the next item is still published. Without the catch, the exception would escape
                // the pump thread and stop all later trade events.
                try
                {
                    base.RaiseOnNewBondTranscationInfoPublished(this, transactionInfo);
                }
                catch (Exception e)
                {
                    QuoteAdapterLogger.Logger.LogException(e);
                }
            }
        }

        private void PublishNewBondMktOrderCollection()
        {
            // Mirrors PublishNewBondTransCollection for market orders, including logging and
            // continuing when a subscriber throws.
            foreach (var mktOrderInfo in marketOrderQueue.GetConsumingEnumerable())
            {
                try
                {
                    base.RaiseOnNewBondMktOrderPublished(this, mktOrderInfo);
                }
                catch (Exception e)
                {
                    QuoteAdapterLogger.Logger.LogException(e);
                }
            }
        }
    }
}
