/*
 * Refreshes market-level data for the quote adapter and re-establishes market access after a
 * server reconnect. LoadMarketInfo sends a synchronous exchange query over the session found for a
 * market and merges the returned blocks into the cached MarketInfo list, also storing the market
 * CRC. SubscribeAllMarkets reloads product lists for cached markets whose key starts with a given
 * mic. StartInitializeMarkets runs on a background task: it resubscribes existing subscriptions,
 * pre-logs in, then for each exchange either enters and resubscribes the market or cancels entry.
 * All of these read and write the shared CachedData.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Alnonex.H5.SDK;
using QUABERIX.Adapter.Quote;
using System.Collections.Concurrent;
using QUABERIX.Common.Models;
using System.Threading.Tasks;
using QUABERIX.QuoteAdapter.QuoteCommon;



#endregion

namespace QUABERIX.QuoteAdapter.H5SdkImpl
{
    /// <summary>
    /// H5SDK行情适配器
    /// </summary>
    public partial class SdkQuoteAdapter : VirtualQuoteBase
    {
        #region 变量

        #endregion 变量


        #region 公共方法

        #endregion

        #region 私有方法


        /// <summary>
        /// 重新加载指定市场下已获取过产品列表的各市场的产品列表
        /// </summary>
        /// <param name="mic">市场代码</param>
        private void SubscribeAllMarkets(string mic)
        {
            // The loop sits inside the try, so an exception from one market's reload stops the
            // remaining markets; it is logged and not rethrown.
            try
            {
                //获取缓存中的所有市场Mic,遍历过滤掉本次不需要更新的市场
                var marketMics = CachedData.GetAllMaketKeys().ToList().FindAll(key => key.StartsWith(mic));
                foreach (var marketKey in marketMics)
                {
                    // Only markets whose product list was fetched before are reloaded, so this
                    // never starts a first fetch for a market.
                    if (CachedData.HasGetProductList(marketKey))
                    {
                        LoadProductList(new QuoteCode() { MarketCode = marketKey }, true, false);
                    }
                }
            }
            catch (Exception ex)
            {
                QuoteAdapterLogger.Logger.LogException(ex, "根据市场CRC值更新缓存中的市场基础数据");
            }
        }

        /// <summary>
        /// 查询交易所基础数据并更新缓存中的市场信息
        /// </summary>
        /// <param name="mic">市场代码</param>
        private void LoadMarketInfo(string mic)
        {
            // If no list is cached, an empty one is registered under mic first. Later steps add to
            // and update marketInfos in place and do not call AddOrUpdateMarketInfo again.
            var marketInfos = CachedData.GetMarketInfo(mic);

            if (marketInfos == null)
            {
                marketInfos = new List<MarketInfo>();
                CachedData.AddOrUpdateMarketInfo(mic, marketInfos);
            }
            ISession h5Session = FindSession(mic, ResourceStrings.ResourceTable.lM9FGdXZpU(9176));
            int c_MC_EXCHANGE_QRY = 2002;   //交易所基础数据查询
            //创建一条消息
            IHsCommMessage message = h5Session.CreateMessage(3, (ushort)c_MC_EXCHANGE_QRY, 0);

            // The request carries one record with the mic in item 20018, and the response is read
            // back from the same group id 30065.
            var group = message.SetGroup(30065);
            var record = group.AddRecord();
            record.GetItem(20018).SetString(mic, 0);
            //发送请求并同步等待响应
            IHsCommMessage rspMsg = null;
            try
            {
                // Blocks the calling thread until the response arrives or the 10000 timeout
                // argument expires.
                rspMsg = h5Session.SyncCall(message, 10000);
            }
            catch (H5SessionException ex)
            {
                // Session errors are logged, the request is disposed, and the error is rethrown as
                // QuoteAdapterException with the same error number and text.
                var methodName = ResourceStrings.ResourceTable.lM9FGdXZpU(16692);
                var exceptionDesc = string.Format("错误码：{0},错误描述：{1}", ex.ErrorNo, ex.ErrorInfo);

                QuoteAdapterLogger.Logger.LogError(exceptionDesc,
                                              methodName);
                message.Dispose();
                throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);

            }

            group = rspMsg.GetGroup(30065);

            // With no group or no records, the cache is left as it is, and both messages are still
            // disposed below.
            if (group != null && group.RecordCount > 0)
            {
                //Financemic,ExchangeName,DstFlag,TimeZone,TimeZoneCode,FinanceInit
                var markInfo = new
                {
                    financeMic = "",
                };
                IRecord children = group.GetRecord(0);
                // Only the first record is read, and its mic comes from the server reply rather
                // than the mic parameter. It keys the CRC and fills every block's Mic.
                markInfo = new
                {
                    financeMic = children.GetItem(20018).GetString(0)

                };

                // These exchange-level values are read once and then copied into every block
                // below.
                string ExchangeName = children.GetItem(20019).GetString(0);
                int DstFlag = Convert.ToInt32(children.GetItem(20021).GetInt8(0));
                int TimeZone = (int)children.GetItem(20020).GetInt32(0);
                int MarketDelayMins = Convert.ToInt32(children.GetItem(20337).GetInt32(0));
                string TimeZoneCode = children.GetItem(128).GetString(0);
                int MarketDate = Convert.ToInt32(children.GetItem(230).GetInt32(0));
                int InitDate = Convert.ToInt32(children.GetItem(75).GetInt32(0));
                long CRCValue = Convert.ToInt64(children.GetItem(20015).GetInt64(0));

                // The CRC is stored under the mic returned by the server.
                CachedData.AddOrUpdateMarketCRC(markInfo.financeMic, CRCValue);
                IGroup childGroup = children.GetGroup(20022);

                if (childGroup != null)
                {
                    IRecord childRecord = null;
                    MarketInfo marketInfo = null;
                    for (int i = 0; i < childGroup.RecordCount; i++)
                    {
                        childRecord = childGroup.GetRecord(i);
                        var blockCode = childRecord.GetItem(167).GetString(0);
                        // Blocks are merged by BlockCode: a matching entry is updated and a new
                        // code is appended. Entries absent from this reply remain in the list.
                        marketInfo = marketInfos.FirstOrDefault(x => x.BlockCode == blockCode);
                        if (marketInfo == null)
                        {
                            marketInfo = new MarketInfo();
                            marketInfos.Add(marketInfo);
                        }
                        marketInfo.BlockCode = childRecord.GetItem(167).GetString(0);
                        marketInfo.Name = childRecord.GetItem(20023).GetString(0);
                        marketInfo.PriceScale = Convert.ToInt32(childRecord.GetItem(20024).GetInt32(0));
                        marketInfo.PricePrecision = Convert.ToInt32(childRecord.GetItem(71).GetInt32(0));
                        marketInfo.InitDate = Convert.ToInt32(childRecord.GetItem(75).GetInt32(0));

                        IGroup sectionGroup = childRecord.GetGroup(20025);

                        // A fresh list replaces the old sections on every reload, so sections do
                        // not pile up across calls.
                        marketInfo.TradeSections = new List<TradeSection>();

                        if (sectionGroup != null)
                        {
                            IRecord root = null;

                            TradeSection tradeSection = null;

                            for (int j = 0; j < sectionGroup.RecordCount; j++)
                            {
                                root = sectionGroup.GetRecord(j);

                                tradeSection = new TradeSection();
                                tradeSection.OpenTime = Convert.ToInt32(root.GetItem(20026).GetInt32(0));
                                tradeSection.CloseTime = Convert.ToInt32(root.GetItem(20027).GetInt32(0));
                                tradeSection.OpenMinutes = (int)root.GetItem(74).GetInt32(0);
                                tradeSection.CloseMinutes = (int)root.GetItem(76).GetInt32(0);

                                marketInfo.TradeSections.Add(tradeSection);
                            }
                        }

                        marketInfo.Mic = markInfo.financeMic;
                        // The market code joins mic and block with a dot, so Mic "AB" and
                        // BlockCode "C" give "AB.C".
                        marketInfo.MarketCode = string.Format("{0}.{1}", marketInfo.Mic, marketInfo.BlockCode);
                        marketInfo.ExchangeName = ExchangeName;
                        marketInfo.DSTFlag = DstFlag;
                        marketInfo.TimeZone = TimeZone;
                        marketInfo.TimeZoneCode = TimeZoneCode;
                        marketInfo.MarketDate = MarketDate;
                        // This replaces the block-level InitDate read earlier in the loop with the
                        // exchange-level value.
                        marketInfo.InitDate = InitDate;
                        marketInfo.MarketDelayMins = MarketDelayMins;
                    }
                }

            }
            // Both messages are disposed only on this normal path.
            message.Dispose();
            rspMsg.Dispose();
            message = null;
            rspMsg = null;
        }

        /// <summary>
        /// 重连后,重新订阅之前已经订阅成功,且由重连后的服务器行情站点负责的产品
        /// </summary>
        /// <param name="svrInfo"></param>
        /// <param name="subScribeType"></param>
        private void ResubscribeForServer(ServerInfo svrInfo, SubscribeType subScribeType)
        {
            // Collects previously existing subscriptions whose Mic is one of this server's
            // exchanges. A null CachedData or svrInfo leaves the list empty.
            IList<QuoteCode> qLst = new List<QuoteCode>();
            if (this.CachedData != null && svrInfo != null)
            {
                foreach (var item in CachedData.GetAllAlreadyExistSubscribe())
                {
                    if (svrInfo.ExchangesDic.ContainsKey(item.Mic))
                    {
                        qLst.Add(item);
                    }
                }
            }

            // Subscribe is skipped when nothing matches, and it is passed null as its second
            // argument.
            if (qLst.Count > 0)
            {
                Subscribe(qLst, null, subScribeType);
            }
        }

        /// <summary>
        /// Returns at once and does the work on a thread-pool task, so callers do not wait and
        /// exceptions stay inside the task.
        /// </summary>
        private void StartInitializeMarkets(ServerInfo svrInfos,SubscribeType subScribeType = SubscribeType.Add)
        {
            // Returns early only when Exchanges has zero entries. If svrInfos or Exchanges is
            // null, the lifted comparison null <= 0 is false, so execution continues.
            if(svrInfos?.Exchanges?.Count <= 0)
            {
                return; 
            }

            Task.Factory.StartNew(() =>
            {
                
                QuoteAdapterLogger.Logger.LogDebug($"[重連{svrInfos.IP}]ServerInfo退訂旧订阅");
                // Resubscribing runs before PredictLogin and before the per-exchange loop.
                ResubscribeForServer(svrInfos, subScribeType);
                QuoteAdapterLogger.Logger.LogDebug($"[重連{svrInfos.IP}]ServerInfo预登录地址");
                PredictLogin(svrInfos, ProtocolType.TCP, 2);
                foreach (var exc in svrInfos.Exchanges)
                {
                    // Each exchange waits up to 30000 for the server to finish logging in or
                    // connecting, and exchanges are handled one after another on this task.
                    if (RestWhileServerLoginInOrConnect(svrInfos, exc.Mic, 30000) == true)
                    {
                        QuoteAdapterLogger.Logger.LogDebug($"[重連{svrInfos.IP}]ServerInfo尝试进入市场：{exc.Mic}");
                        // On success the steps run in this order: enter the market, pre-subscribe,
                        // unsubscribe, then subscribe again for this mic.
                        TryEnterMarketAtServer(exc.Mic, svrInfos);
                        QuoteAdapterLogger.Logger.LogDebug($"[重連{svrInfos.IP}]ServerInfo尝试预订阅市场：{exc.Mic}");
                        TryPreSubscribeWhileReconnect(exc.Mic, svrInfos);
                        QuoteAdapterLogger.Logger.LogDebug($"[重連{svrInfos.IP}]ServerInfo尝试订阅旧市场：{exc.Mic}");
                        UnSubscribeAlreadySubExchangeNewMarket(exc.Mic);
                        QuoteAdapterLogger.Logger.LogDebug($"[重連{svrInfos.IP}]ServerInfo尝试订阅旧市场：{exc.Mic}");
                        SubscribeAlreadySubExchangeNewMarket(exc.Mic);
                        
                        QuoteAdapterLogger.Logger.LogDebug("可以测试,ReconnectSvr上面。");

                    }
                    else
                    {
                        QuoteAdapterLogger.Logger.LogDebug($"[重連{svrInfos.IP}]ServerInfo尝试取消进入市场。");
                        // If the wait fails, market entry is cancelled for this mic and the loop
                        // moves to the next exchange.
                        CancelEnterMarketAtServe(exc.Mic, svrInfos);
                    }
              
                }
               

            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
            

        }

        /// <summary>
        /// True when the router does not use ForwardOverWrite and belongs to this adapter's Id.
        /// </summary>
        private bool IsOwnRouter(Router c)
        {
            return c.Func != RouterFunction.ForwardOverWrite && c.AdapterId == quoteAdapter.Id;
        }

        /// <summary>
        /// Applies exactly the same test as IsOwnRouter.
        /// </summary>
        private bool MatchesAdapterRouter(Router c)
        {
            return c.Func != RouterFunction.ForwardOverWrite && c.AdapterId == quoteAdapter.Id;
        }
        #endregion 公共方法
        #region 事件
        #endregion

        /// <summary>
        /// 记录及其时间
        /// </summary>
        internal class RecordTimeHolder
        {
            /// <summary>
            /// Holds the record that is paired with the timestamp below. Neither setter checks its
            /// value.
            /// </summary>
            private IRecord record;

            /// <summary>
            /// The time associated with the record. It is never set automatically, so it is
            /// DateTime's default until assigned.
            /// </summary>
            private DateTime timestamp;

            /// <summary>
            /// 记录
            /// </summary>
            public IRecord Record
            {
                get { return record; }
                set { record = value; }
            }

            /// <summary>
            /// 时间
            /// </summary>
            public DateTime Timestamp
            {
                get { return timestamp; }
                set { timestamp = value; }
            }
        }

    }
}
