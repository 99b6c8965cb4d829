using System.Collections.Generic;
using System.Linq;
using Alnonex.Framework.Communication;
using QUABERIX.Common.Models;
using QUABERIX.QuoteAdapter.H5ApiImpl.Common;

namespace QUABERIX.QuoteAdapter.H5ApiImpl
{
    public partial class ApiQuoteAdapter
    {
        /// <summary>
        /// 异步增加或移除品种的订阅，结果回报模式
        /// </summary>
        private sealed partial class ProductSubscribeClosure
        {
            public ApiQuoteAdapter Adapter;
            public QuoteCode productKey;
            public SubscribeType subType;
            public object targetObj;
        }

        /// <summary>
        /// Subscribes each product on its own and reports all of them in one result event, each
        /// with its own error number.
        /// </summary>
        private sealed class SubscribeResultContext
        {
            public IList<QuoteCode> productKeys;
            public ApiQuoteAdapter adapter;
            public SubscribeType subType;
            public object targetObj;

            internal void RaiseSubscribeResults()
            {
                var result = new SubscribeResultInfo
                {
                    ProdGroups = new List<SubscribeResultInfo.ProdInfo>(),
                    SubscribeType = subType,
                    TargetObj = targetObj
                };
                foreach (var quoteCode in productKeys)
                {
                    result.ProdGroups.Add(new SubscribeResultInfo.ProdInfo
                    {
                        ProdCode = quoteCode.ProdCode,
                        MarketCode = quoteCode.MarketCode,
                        ErrorNo = adapter.PublishSpotSnapshot(quoteCode.ProdCode, quoteCode.MarketCode, subType)
                    });
                }
                adapter.RaiseOnReceiveSubscribeResult(adapter, result);
            }
        }

        /// <summary>
        /// Subscribes the products one market at a time and reports each market's outcome in its
        /// own result event, every product of the market carrying that market's error number.
        /// </summary>
        private sealed class SubscribeExTask
        {
            public IList<QuoteCode> productKeys;
            public ApiQuoteAdapter adapter;
            public SubscribeType subType;
            public object targetObj;

            internal void SubscribeGroupedByMarket()
            {
                foreach (var group in productKeys.GroupBy(p => p.MarketCode))
                {
                    int errorNo = adapter.PublishSpotSnapshots(group.Select(p => p.ProdCode).ToList(), group.Key, subType);
                    adapter.RaiseOnReceiveSubscribeResult(adapter, new SubscribeResultInfo
                    {
                        ProdGroups = group.Select(p => new SubscribeResultInfo.ProdInfo
                        {
                            ProdCode = p.ProdCode,
                            MarketCode = p.MarketCode,
                            ErrorNo = errorNo
                        }).ToList(),
                        SubscribeType = subType,
                        TargetObj = targetObj
                    });
                }
            }
        }

        /// <summary>
        /// Finds the market entry of the cached snapshot's market code.
        /// </summary>
        private sealed class MarketCodeMatcher
        {
            public QuoteSnapshot cacheSnap;

            internal bool MatchesMarketCode(MarketInfo marketInfo)
            {
                return cacheSnap != null && marketInfo.MarketCode == cacheSnap.MarketCode;
            }
        }

        /// <summary>
        /// The first pinyin spelling of the product's name, empty when it has none.
        /// </summary>
        private static string Name_Pinyin(QuoteSnapshot snapshot)
        {
            if (snapshot.PinYinSpelling == null || snapshot.PinYinSpelling.Count == 0)
            {
                return string.Empty;
            }
            return snapshot.PinYinSpelling[0] ?? string.Empty;
        }

        /// <summary>
        /// Bank counter quotes come through the stock subscription and are published as bond
        /// quotes by RecvGDSYSubMessage.
        /// </summary>
        private int SubscribeBankStocks(SubscribeType subType, int marketType, string[] prodCodes)
        {
            int[] resultIds = new int[] { 5, 3 };
            if (prodCodes.Length > 1)
            {
                return h5Adapter.SubStockEx(default(SubAttribute), ApiSubTypeHelper.ToSubAction(subType), marketType, marketType, prodCodes, 2, ref resultIds, RecvGDSYSubMessage, true);
            }
            return h5Adapter.SubStock(default(SubAttribute), ApiSubTypeHelper.ToSubAction(subType), marketType, marketType, prodCodes.FirstOrDefault(), 2, ref resultIds, RecvGDSYSubMessage, true);
        }
    }
}
