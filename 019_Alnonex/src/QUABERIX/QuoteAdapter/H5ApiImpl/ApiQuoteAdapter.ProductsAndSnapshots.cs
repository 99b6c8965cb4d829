/*
 * Answers product searches, market session lists and quote snapshots for the quote adapter. It
 * reads first from CachedData and from the marketSnaps list, which is guarded by lockMarket, and
 * calls h5Adapter only when those caches hold nothing usable. GetProductList(QuoteCode) is what
 * fills both caches: it fetches a market overview, splits its products by MarketCode into
 * per-market snaps, and adds the whole snap to marketSnaps, which the keyboard search then scans.
 * Snapshot calls skip markets not in MKT_INITIALIZED status, and the single-product and bank
 * variants can run on a thread-pool task and pass the result to a callback.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ModelConverters;
using MarketCatalog;
using Markets;
using QUABERIX.QuoteAdapter.H5ApiImpl.Common;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;

namespace QUABERIX.QuoteAdapter.H5ApiImpl
{
    /// <summary>
    /// Api行情数据
    /// </summary>
    public partial class ApiQuoteAdapter : VirtualQuoteBase
    {
        /// <summary>
        /// Builds a candidate list of products whose code, pinyin or name starts with the search
        /// text, drops excluded markets and code fragments, then ranks what is left. With
        /// filterTypeCodes null it scans every snap in marketSnaps; otherwise it scans only the
        /// cached snaps for the listed codes.
        /// </summary>
        public override IList<QuoteSnapshot> GetKeyboradWizardForOutsidePartFutures(string searchCode, int maxValue = 20, IList<string> filterTypeCodes = null, IList<string> outsideMarketTypeCodes = null, IList<string> outsideFuturesByChars = null, bool queryPreName = false, bool queryShortCuts = false)
        {
            // searchCode must not be null, because Trim is called on it directly.
            var formatCode = searchCode.Trim().ToUpper();
            // Product codes are compared in lower case so that code matching ignores case, while
            // pinyin and name are compared against the upper-cased text.
            var lowerFormatCode = formatCode.ToLower();
            var findResult = new List<QuoteSnapshot>();
            // Input made only of spaces becomes empty after Trim, so it returns an empty list
            // instead of matching every product.
            if (string.IsNullOrEmpty(formatCode))
            {
                return findResult;
            }
            if (filterTypeCodes == null)
            {
                // marketSnaps stays null until some product list has been loaded, so there is
                // nothing to search yet.
                if (marketSnaps == null)
                {
                    return findResult;
                }
                // The lock is needed because GetProductList adds to marketSnaps under the same
                // lock.
                lock (lockMarket)
                {
                    foreach (var item in marketSnaps)
                    {
                        // IndexOf(...) == 0 is a prefix test. For example, "60" matches code
                        // "600000", but it does not match "160060", where the index is 1.
                        var finded = item.ProductGrp.Where(m =>
                        m.ProdCode.ToLower().IndexOf(lowerFormatCode) == 0
                        || Name_Pinyin(m).IndexOf(formatCode) == 0
                        || m.Name.IndexOf(formatCode) == 0);
                        findResult.AddRange(finded);
                    }
                }
            }
            else
            {
                foreach (var item in filterTypeCodes)
                {
                    // Codes with no cached snap are skipped silently.
                    var marketSnap = CachedData.GetMarketSnap(item);
                    if (marketSnap != null)
                    {
                        var finded = marketSnap.ProductGrp.Where(m =>
                        m.ProdCode.ToLower().IndexOf(lowerFormatCode) == 0
                        || Name_Pinyin(m).IndexOf(formatCode) == 0
                        || m.Name.IndexOf(formatCode) == 0);
                        findResult.AddRange(finded);
                    }
                }
            }
            #region 除外工作分析-外盘期指处理
            if (outsideMarketTypeCodes != null)
            {
                foreach (var item in outsideMarketTypeCodes)
                {
                    // Drops every candidate whose MarketCode exactly equals one of the excluded
                    // market codes.
                    findResult.RemoveAll(m => m.MarketCode == item);
                }
            }
            if (outsideFuturesByChars != null)
            {
                foreach (var item in outsideFuturesByChars)
                {
                    // This is a case-sensitive substring test anywhere in ProdCode, so a short
                    // fragment removes every code that contains it.
                    findResult.RemoveAll(m => m.ProdCode.Contains(item));
                }
            }
            #endregion
            // Ranks each candidate by the earliest position of the untrimmed, as-typed searchCode
            // in ProdCode, Name or PinYinSpelling, and counts a miss as maxValue. For example,
            // with "AG" and ProdCode "AG2406", the code index is 0, so the rank is 0 whatever the
            // name gives. A candidate kept by the case-insensitive filter still ranks at maxValue
            // if the typed case matches none of the three fields.
            foreach (var item in findResult)
            {
                // 文本匹配索引赋值给FilterTextMatchStartIndex，价格第一位是A则它的FilterTextMatchStartIndex值为0；
                int codeMatchIndex = item.ProdCode.IndexOf(searchCode);
                if (codeMatchIndex == -1)
                {
                    codeMatchIndex = maxValue;
                }
                int nameMatchIndex = item.Name.IndexOf(searchCode);
                if (nameMatchIndex == -1)
                {
                    nameMatchIndex = maxValue;
                }
                int pinYinMatchIndex = item.PinYinSpelling.IndexOf(searchCode);
                if (pinYinMatchIndex == -1)
                {
                    pinYinMatchIndex = maxValue;
                }

                // This starting value is always overwritten by one of the two branches below.
                int matchIndex = maxValue;  //最大值给matchindex
                // On a tie the name index is taken, which holds the same number.
                if (codeMatchIndex < nameMatchIndex)  // codeMatchIndex小于nameMatch的index，则matchindex赋值
                {
                    matchIndex = codeMatchIndex;
                }
                else
                {
                    matchIndex = nameMatchIndex;
                }
                if (pinYinMatchIndex < matchIndex)
                {
                    matchIndex = pinYinMatchIndex;
                }
                item.FilterTextMatchStartIndex = matchIndex;     //最终匹配时下标

            }
            // Lower match positions come first, ties are ordered by ProdCode, and at most maxValue
            // results are returned.
            return findResult.OrderBy(item => item.FilterTextMatchStartIndex).ThenBy(item => item.ProdCode).Take(maxValue).ToList();
        }

        /// <summary>
        /// Returns the cached session list for marketCode when one exists. Otherwise it builds one
        /// MarketInfo per session of the registered exchange and caches that list. An unregistered
        /// code yields an empty list, which is cached as well.
        /// </summary>
        public override IList<MarketInfo> GetMarketList(string marketCode)
        {
            var _cachedInfos = CachedData.GetMarketInfo(marketCode);
            if (_cachedInfos != null)
                return _cachedInfos;

            List<MarketInfo> marketInfos = new List<MarketInfo>();
            #region 根据市场代码获取时间划分
            if (MarketRegistry.ExchangesByCode.ContainsKey(marketCode))
            {
                MarketInfo2 hsMarketInfo = MarketRegistry.ExchangesByCode[marketCode];
                foreach (var session in hsMarketInfo.GetSessions())
                {
                    MarketInfo marketInfo = new MarketInfo();
                    marketInfo.Name = session.GetSessionCode();
                    marketInfo.Mic = hsMarketInfo.Mic;
                    marketInfo.BlockCode = session.GetSessionType();
                    // A session with no type uses the bare Mic. Otherwise the type is appended, so
                    // Mic M with type T gives "M.T".
                    marketInfo.MarketCode = string.IsNullOrEmpty(session.GetSessionType())
                        ? hsMarketInfo.Mic
                        : hsMarketInfo.Mic + "." + session.GetSessionType();

                    marketInfo.PricePrecision = hsMarketInfo.GetPrecision();
                    // This cast throws InvalidCastException if the sessions' trade sections are
                    // not that list type.
                    marketInfo.TradeSections =
                        (IList<QUABERIX.Common.Models.TradeSection>)session.GetTradeSections();
                    marketInfos.Add(marketInfo);
                }
            }
            #endregion

            CachedData.AddOrUpdateMarketInfo(marketCode, marketInfos);
            return marketInfos;
        }

        /// <summary>
        /// Loads each code through GetProductList(QuoteCode) and concatenates the results, skipping
        /// null or empty ones. A failure on one code is logged and the loop goes on, so the caller
        /// may get a partial list.
        /// </summary>
        public override IList<QuoteSnapshot> GetProductList(List<QuoteCode> quoteCodes)
        {
            var rs = new List<QuoteSnapshot>();
            IList<QuoteSnapshot> productList = null;
            foreach (var item in quoteCodes)
            {
                try
                {
                    productList = GetProductList(item);
                    if (productList == null || productList.Count == 0)
                    {
                        continue;
                    }
                    rs.AddRange(productList);
                }
                catch (Exception ex)
                {
                    // item?.Mic keeps the log call itself from failing on a null entry.
                    QuoteAdapterLogger.Logger.LogException(ex, string.Format("报价服务:单个分组市场产品获取产品失败(GetProductList)，Mic:{0}", item?.Mic), default(HSUCF.Log.HSLogLevel));
                }

            }
            return rs;
        }

        /// <summary>
        /// Finds products by exact, case-sensitive ProdCode, taking at most the first match from
        /// each market snap. A non-empty filterMarketCodes limits the search to those cached snaps;
        /// null or an empty list searches all cached snaps. Any exception turns into an empty list.
        /// </summary>
        public override IList<ProductInfo> GetProductInfo(string prodCode, List<string> filterMarketCodes = null)
        {
            if (string.IsNullOrEmpty(prodCode))
            {
                return new List<ProductInfo>();
            }
            try
            {
                List<ProductInfo> productInfos = new List<ProductInfo>();
                MarketSnap par;
                QuoteSnapshot product;
                if (filterMarketCodes != null && filterMarketCodes.Count > 0)
                {
                    foreach (var item in filterMarketCodes)
                    {
                        par = CachedData.GetMarketSnap(item);
                        if (par == null)
                        {
                            continue;
                        }

                        product = par.ProductGrp.FirstOrDefault(m => m.ProdCode == prodCode);
                        if (product != null)
                        {
                            productInfos.Add(new ProductInfo(product));
                        }
                    }

                    return productInfos;
                }

                foreach (var item in CachedData.GetAllMaketSnaps())
                {
                    product = item.ProductGrp.FirstOrDefault(m => m.ProdCode == prodCode);
                    if (product != null)
                    {
                        productInfos.Add(new ProductInfo(product));
                    }
                }
                return productInfos;
            }
            catch (Exception)
            {
                return new List<ProductInfo>();
            }

        }

        /// <summary>
        /// Lookups go in this order: market status, the per-code cache, the marketSnaps list by
        /// MicAbbr, and only then a remote overview fetch. The fetch also refreshes every market in
        /// the overview, not only the one requested.
        /// </summary>
        public override IList<QuoteSnapshot> GetProductList(QuoteCode quoteCode)
        {
            if (!MarketRegistry.IsCodeInStatus(quoteCode.MarketCode, Alnonex.Framework.Communication.MarketStatus.MKT_INITIALIZED))
            {
                return new List<QuoteSnapshot>();
            }
            int requestId = 0;
            MarketSnap marketSnap = CachedData.GetMarketSnap(quoteCode.MarketCode);
            if (marketSnap != null && marketSnap.ProductGrp.Count > 0)
            {
                return marketSnap.ProductGrp.ToList<QuoteSnapshot>();
            }
            else
            {
                lock (lockMarket)
                {
                    var getSnap = marketSnaps.FirstOrDefault(m => m.MicAbbr == quoteCode.MarketCode);
                    if (getSnap != null && getSnap.ProductGrp.Count > 0)
                    {
                        return getSnap.ProductGrp.ToList<QuoteSnapshot>();
                    }
                }
            }

            // requestId is passed by ref, so the adapter can write back a value, which this method
            // does not read.
            Alnonex.Framework.Communication.IMarketOverview iMarketOverview = h5Adapter.GetSupportMarketInfo(MarketRegistry.GetMktCode(quoteCode.MarketCode), 20000, ref requestId, true);
            if (iMarketOverview != null)
            {
                var marketSnapLocal = iMarketOverview.BuildMarketSnapshot();

                IList<QuoteSnapshot> rsNow = null;

                MarketSnap marketSnapNew = null;
                List<MarketInfo> marketInfos;
                // Splits the overview by each product's MarketCode. Each group is cached under its
                // own key with the overview's header fields and dates. The group whose key equals
                // the requested code becomes the return value; if no group matches, rsNow stays
                // null and the method returns null rather than an empty list.
                foreach (var items in marketSnapLocal.ProductGrp.GroupBy(item => item.MarketCode))
                {
                    marketSnapNew = new MarketSnap();

                    marketSnapNew.MicAbbr = marketSnapLocal.MicAbbr;
                    marketSnapNew.FinanceName = marketSnapLocal.FinanceName;
                    marketSnapNew.ProductGrp = new ConcurrentBag<QuoteSnapshot>(items);
                    marketSnapNew.InitDate = marketSnapLocal.InitDate;
                    marketSnapNew.MarketDate = marketSnapLocal.MarketDate;
                    CachedData.AddOrUpdateMarketSnap(items.Key, marketSnapNew);
                    if (items.Key == quoteCode.MarketCode)
                    {
                        rsNow = marketSnapNew.ProductGrp.ToList();
                    }
                }
                // Session lists that GetMarketList cached under MicAbbr get the overview's dates
                // stamped on them. If none were cached, this step does nothing.
                marketInfos = CachedData.GetMarketInfo(marketSnapLocal.MicAbbr);
                if (marketInfos != null)
                {
                    foreach (var marketInfo in marketInfos)
                    {
                        marketInfo.InitDate = marketSnapLocal.InitDate;
                        marketInfo.MarketDate = marketSnapLocal.MarketDate;
                    }
                }

                // The whole unsplit overview is also cached under the normalized code.
                CachedData.AddOrUpdateMarketSnap(MarketRegistry.NormalizeCode(quoteCode.MarketCode), marketSnapLocal);
                lock (lockMarket)
                {
                    if (marketSnaps == null)
                    {
                        marketSnaps = new List<MarketSnap>();
                    }
                    // Only one snap per MicAbbr enters marketSnaps, so a later reload does not
                    // replace the snap already in the list.
                    if (!marketSnaps.Any(m => m.MicAbbr == marketSnapLocal.MicAbbr))
                    {
                        marketSnaps.Add(marketSnapLocal);
                    }
                }

                return rsNow;
            }

            return new List<QuoteSnapshot>();
        }

        /// <summary>
        /// Groups the keys by market and sends one real-time request per initialized market,
        /// reusing the single realTimeEX object. After each request its StockRealTimeInfoList is
        /// read and turned into snapshots, so results come out in market-group order.
        /// </summary>
        public override IList<QuoteSnapshot> GetSnapshot(IList<QuoteCode> productKeys, IList<string> returnFieldNames = null, Action<IList<QuoteSnapshot>> callback = null)
        {
            //通过市场分组取市场行情快照
            var rs = new List<QuoteSnapshot>();
            var group = productKeys.GroupBy(chkFun => chkFun.MarketCode);
            var realTimeEX = h5Adapter.CreatRealTimeEX();
            foreach (var marketCode in group)
            {
                if (!MarketRegistry.IsCodeInStatus(marketCode.Key, Alnonex.Framework.Communication.MarketStatus.MKT_INITIALIZED))
                {
                    continue;
                }

                string[] pCodes = marketCode.ToList().Select(item => item.ProdCode).ToArray();
                h5Adapter.GetRealTimeEx(realTimeEX, MarketRegistry.GetMktCode(marketCode.Key), pCodes.Length, pCodes, 3);
                foreach (Alnonex.Framework.Communication.IStockRealTimeInfo item in realTimeEX.StockRealTimeInfoList)
                {
                    rs.Add(item.BuildRealTimeSnapshot());
                }
            }
            // The shared request object is disposed only after every market has been queried.
            if (realTimeEX != null)
            {
                realTimeEX.Dispose();
                realTimeEX = null;
            }
            return rs;
        }

        /// <summary>
        /// Reads only the local cache and never calls the server. Blank arguments or any exception
        /// give null.
        /// </summary>
        public override QuoteSnapshot GetSnapshotByCache(string prodCode, string marketCode)
        {
            if (string.IsNullOrWhiteSpace(prodCode) || string.IsNullOrWhiteSpace(marketCode))
            {
                return null;
            }
            try
            {
                return CachedData.GetQuoteSnapshot(marketCode, prodCode);
            }
            catch
            {

                return null;
            }
        }

        /// <summary>
        /// Returns null for a null request or a blank market code. With a callback, the query runs
        /// on a thread-pool task, the result goes to the callback, and the method returns null at
        /// once.
        /// </summary>
        public override BankHQRecvModel GetBankHQSnapshot(BankQuoteCode quoteCode, Action<BankHQRecvModel> callback = null)
        {
            if (quoteCode == null || string.IsNullOrWhiteSpace(quoteCode.MarketCode))
            {
                return null;
            }
            if (callback != null)
            {
                Task.Factory.StartNew(() =>
                {
                    callback(QueryBankHQ(quoteCode.MarketCode, quoteCode.ThemeType, quoteCode.ProdCode));
                }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
                return null;
            }
            return QueryBankHQ(quoteCode.MarketCode, quoteCode.ThemeType, quoteCode.ProdCode);
        }

        /// <summary>
        /// Same pattern as above: with a callback the result arrives asynchronously and the return
        /// value is null; without one the lookup runs on the caller's thread.
        /// </summary>
        public override QuoteSnapshot GetSnapshot(string prodCode, string marketCode, IList<string> returnFieldNames = null, Action<QuoteSnapshot> callback = null)
        {
            if (callback != null)
            {
                Task.Factory.StartNew(() =>
                {
                    callback(ResolveSnapshot(prodCode, marketCode, returnFieldNames));
                },
                CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
                return null;
            }
            return ResolveSnapshot(prodCode, marketCode, returnFieldNames);
        }

        /// <summary>
        /// Returns null when the market is not initialized or the stock is unknown. Otherwise it
        /// picks a snapshot builder by the numeric market id from GetMktCode. Ids 1286–1547 and
        /// 257–514 use the stock builder, 3329 the auction builder, 4355–4358 the logged auction
        /// builder and 267 the full builder. Every other id uses the plain builder.
        /// </summary>
        private QuoteSnapshot ResolveSnapshot(string prodCode, string marketCode, IList<string> returnFieldNames = null)
        {
            if (!MarketRegistry.IsCodeInStatus(marketCode, Alnonex.Framework.Communication.MarketStatus.MKT_INITIALIZED))
            {
                return null;
            }

            QuoteSnapshot quoteSnapshot = null;
            int marketId = MarketRegistry.GetMktCode(marketCode);
            Alnonex.Framework.Communication.IStockInfo stockInfo = h5Adapter.GetStockInfo(marketId, prodCode, true);
            if (stockInfo != null)
            {
                switch (marketId)
                {
                    case 1286: //T0银行间同业报价
                    case 1287: //T0银行间大额询价交易
                    case 1547: //T0银行柜台双向报价
                    case 257://上海S1
                    case 258://上海S2
                    case 261://深圳S1
                    case 262://深圳S2
                    case 513://优先股
                    case 514://新优先股
                        quoteSnapshot = stockInfo.BuildStockQuoteSnapshot(default(SnapUpdatingMode));
                        break;
                    case 3329://深圳基础层
                        quoteSnapshot = stockInfo.BuildAuctionQuoteSnapshot(default(SnapUpdatingMode));
                        break;
                    case 4355://北交所上海深圳S1
                    case 4356://北交所上海深圳S2
                    case 4357://北交所上海深圳S3
                    case 4358://北交所上海深圳S4
                        quoteSnapshot = stockInfo.BuildAuctionQuoteSnapshotLogged(default(SnapUpdatingMode));
                        break;
                    case 267://上海基金
                        quoteSnapshot = stockInfo.BuildFullQuoteSnapshot(true);
                        break;
                    default:
                        quoteSnapshot = stockInfo.BuildQuoteSnapshot(default(SnapUpdatingMode));
                        break;
                }
            }
            return quoteSnapshot;
        }
    }
}
