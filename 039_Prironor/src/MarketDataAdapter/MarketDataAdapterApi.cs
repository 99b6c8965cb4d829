/*
 * Passes market-data subscriptions from the bridge interface to ClientService. A caller registers
 * its callback object first, then subscribes. Only quote subscription does any work: each
 * requested instrument becomes a snapshot request, and the whole list is sent at once.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using CMDBridge;
using Prironor.DataModel.Common;
using Prironor.Business.Core.Services;

/*
 * 行情适配器，与柜台的行情接口交互。
 */
namespace MarketDataAdapter
{
    // 行情适配器
    internal class MarketDataAdapterApi : CCLRMdAdapterApi
    {
        /// <summary>
        /// Each RegisterSpi call replaces this field, so only the most recent callback object is
        /// kept.
        /// </summary>
        public CCLRMdAdapterSpi Spi;

        // 注册spi
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterSpi(CCLRMdAdapterSpi pSpi)
        {
            Spi = pSpi;
        }

        // 订阅交易行情
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int SubscribeTrade(List<TALBERIASubscribeTradeField> SubscrTrade_list)
        {
            return 0;
        }

        // 退订交易行情
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int UnSubscribeTrade(List<TALBERIASubscribeTradeField> SubscrTrade_list)
        {
            return 0;
        }

        // 订阅实时行情
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int SubscribeQuote(List<TALBERIASubscribeMarketField> SubscrHQ_list)
        {
            // Only ExchangeID and InstrumentID are copied into each request. For example, two
            // subscribed instruments become a two-element list sent in a single ReqSubHq call, and
            // an empty input still sends an empty list. The method returns 0 whatever that call
            // does.
            var plist = new List<Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot>();
            foreach (var item in SubscrHQ_list)
            {
                var pitem = new Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot();
                pitem.ExchangeType = item.ExchangeID;
                pitem.Code = item.InstrumentID;
                plist.Add(pitem);
            }
            ClientService.GetInstance().ReqSubHq(plist);

            return 0;
        }

        // 退订实时行情
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int UnSubscribeQuote(List<TALBERIASubscribeMarketField> SubscrHQ_list)
        {
            return 0;
        }
    }
}
