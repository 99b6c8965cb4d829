/*
 * Searches cached quote products for a keyboard-wizard query and sends synchronous H5 SDK requests
 * for static snapshots, option snapshots, product snapshots, tick snapshots and a product's type
 * code. The search works only on `base.CachedData`: it filters market keys, collects products
 * whose filter text matches, adds their underlyings, pre-name and shortcut entries, then ranks and
 * truncates the list. Every SDK method follows the same sequence: find or receive an `ISession`,
 * build a message with `CreateMessage`, put product code item 48 and market code item 167 into
 * group 20030 records, call `SyncCall` with a 10000 ms timeout, parse the reply and dispose both
 * messages. An `H5SessionException` is logged and rethrown as `QuoteAdapterException`, except in
 * `GetTypeCode`, which returns an empty string instead.
 */
using Alnonex.H5.SDK;
using QUABERIX.Common.Models;
using QUABERIX.Adapter.Quote;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QUABERIX.QuoteAdapter.QuoteCommon;
using System.Runtime.CompilerServices;
using QUABERIX.QuoteAdapter.H5SdkImpl.Common;
using QuoteOrdering;

namespace QUABERIX.QuoteAdapter.H5SdkImpl
{
    public partial class SdkQuoteAdapter : VirtualQuoteBase
    {
        /// <summary>
        /// Keyboard-wizard search. A null `searchCode` throws inside the outer try and is
        /// swallowed, so the caller gets an empty list. A blank code returns before the ranking and
        /// the init-market event. maxValue serves two roles: it is the rank given to a product with
        /// no match, and it is the maximum number of results. With the default 20, an item that
        /// does not match gets rank 20 and at most 20 items come back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<QuoteSnapshot> GetKeyboradWizardForOutsidePartFutures(string searchCode, int maxValue = 20,
            IList<string> filterTypeCodes = null,
            IList<string> outsideMarketTypeCodes = null,
            IList<string> outsideFuturesByChars = null, 
            bool queryPreName = false,
            bool queryShortCuts = false)
        {
            // Declared outside the try so that, after a swallowed exception, the products gathered
            // up to that point are still sorted and returned.
            var pageProducts = new List<QuoteSnapshot>();
            try
            {
                // The trimmed, upper-cased form is used only for `MatchFilterText`; the ranking
                // loop below searches with the raw `searchCode`.
                string formatCode = searchCode.Trim().ToUpper();

                if (string.IsNullOrEmpty(formatCode)) {
                    return pageProducts;
                }

                // Every market key in the cache is a candidate; the filters below narrow this
                // deferred sequence.
                IEnumerable<string> types = base.CachedData.GetAllMaketKeys().AsEnumerable();

                // A non-null `filterTypeCodes` replaces the known-type rule entirely, and an empty
                // list leaves no markets to search.
                if (filterTypeCodes != null)// 如果编码过滤不为空,则只查询编码过滤的品种
                {
                    types = types.Where(m => filterTypeCodes.Contains(m));
                }
                else
                {
                    // Drops keys whose `GetMarketType` result is Unknown or Market, so only
                    // product-level market types are searched.
                    types = types.Where(m => GetMarketType(m) != MarketType.Unknown &&//品种类型必须是己知类型
                       GetMarketType(m) != MarketType.Market);// 市场类型不能是市场类型
                }

                // The exclusion applies after either branch above, so it also removes keys that
                // were listed in `filterTypeCodes`.
                if (outsideMarketTypeCodes != null)
                {
                    types = types.Where(mt => !outsideMarketTypeCodes.Contains(mt));// 排除市场
                }

                // The Where filters are deferred and run during this enumeration, once per cached
                // key.
                foreach (var mt in types)
                {
                    // Errors are swallowed per market, so one failing market does not stop the
                    // others; products added before the failure stay in the list.
                    try
                    {
                        // `products` is a deferred query that is enumerated twice (`AddRange` and
                        // the foreach), so `MatchFilterText` runs twice for each product. A
                        // missing snapshot or `ProductGrp` gives null, and the market is skipped.
                        var products = base.CachedData.GetMarketSnap(mt)?.ProductGrp?.Where(n => n.MatchFilterText(formatCode));
                        if (products == null) continue;
                        pageProducts.AddRange(products);

                        foreach (var code in products)
                        {
                            // The underlying is added as a new snapshot that holds only code,
                            // market, name and market name. It is added whether or not it matches
                            // the search text itself, and once for each matching product that
                            // refers to it.
                            if (!string.IsNullOrEmpty(code.Underlying) && !string.IsNullOrEmpty(code.UnderlyingHQTypeCode))
                            {
                                pageProducts.Add(new QuoteSnapshot() { ProdCode = code.Underlying, MarketCode = code.UnderlyingHQTypeCode, Name = code.UnderlyingName,MarketName= "标的物" });
                            }
                        }

                    }
                    catch { }
                }


                // Prefix exclusion runs on the matched products and on the added underlyings.
                // Pre-name and shortcut entries are added later, so it does not reach them.
                if (outsideFuturesByChars != null)
                {
                    foreach (string item in outsideFuturesByChars)
                    {
                        pageProducts.RemoveAll(m => m.ProdCode.StartsWith(item));
                    }
                }

                // Deduplication uses `QuoteSnapshot`'s own equality, so whether repeated
                // underlying entries collapse depends on that type's `Equals` and `GetHashCode`.
                pageProducts = pageProducts.Distinct().ToList();

                // Pre-name matches are added after the dedupe and the prefix filter, so neither
                // applies to them; only the market exclusion is checked, here against each item's
                // `MarketCode`.
                if (queryPreName == true)
                {
                    var pres = base.CachedData.GetMarketSnap(SdkCacheMark.SDKMARK_PRE_NAME_MARK)?.ProductGrp?.Where(m => m.MatchFilterText(formatCode));
                    if (pres != null)
                    {
                        if (outsideMarketTypeCodes == null)
                        {
                            pageProducts.AddRange(pres);
                        }
                        else
                        {
                            foreach (var item in pres)
                            {
                                if (!outsideMarketTypeCodes.Contains(item.MarketCode))
                                {
                                    pageProducts.Add(item);
                                }
                            }
                        }
                        
                    }
                }

                // Shortcut matches are appended without any market exclusion, prefix filter or
                // dedupe.
                if (queryShortCuts == true)
                {
                    var pres = base.CachedData.GetMarketSnap(SdkCacheMark.SDKMARK_SHORTCUT_MARK)?.ProductGrp?.Where(m => m.MatchFilterText(formatCode));

                    if (pres != null)
                    {
                        pageProducts.AddRange(pres);
                    }
                }

                // Rank each item by the earliest position of searchCode in its code, name or
                // pinyin. If none of them contains it, the rank is maxValue. Example: query "60",
                // code "600000" gives 0; if only the name holds it at index 3, the rank is 3. A
                // null Name or PinYinSpelling counts as containing no match.
                foreach (var item in pageProducts)
                {
                    int prodCode_index = item.ProdCode.IndexOf(searchCode);
                    if (prodCode_index == -1) prodCode_index = maxValue;

                    int pro_name_index = item.Name?.IndexOf(searchCode) ?? -1;
                    if (pro_name_index == -1) pro_name_index = maxValue;

                    int pro_pro_pinyin = item.PinYinSpelling?.IndexOf(searchCode) ?? -1;
                    if (pro_pro_pinyin == -1) pro_pro_pinyin = maxValue;
                    int index = maxValue;

                    // Takes the smaller of the code and name positions, then the pinyin position
                    // if smaller still. Example: code index 2, name 5, pinyin 0 gives a rank of 0.
                    if (prodCode_index < pro_name_index)
                    {
                        index = prodCode_index;
                    }
                    else
                    {
                        index = pro_name_index;
                    }

                    if (pro_pro_pinyin < index)
                    {
                        index = pro_pro_pinyin;
                    }

                    // The rank is stored on the snapshot itself and used as the second sort key
                    // below.
                    item.FilterTextMatchStartIndex = index;
                }
            }
            catch (Exception)
            {
                
            }
            // Runs even after a swallowed exception. It sorts first by `QuoteSnapshotComparer`,
            // then by match position, then by `ProdCode`, and keeps the first `maxValue` items.
            var returnpageProducts = pageProducts.OrderBy(a => a, QuoteSnapshotComparer.Instance()).ThenBy(c => c.FilterTextMatchStartIndex).ThenBy(b => b.ProdCode).Take(maxValue).ToList();
            // `initMarketCodeRequests` is locked while it is read, because other code also uses
            // it. If any requests are pending, their market codes are raised through
            // `RaiseOnResetInitMarketProductDatas` on every non-blank search.
            lock (this.initMarketCodeRequests)
            {
                if (this.initMarketCodeRequests.Count() > 0)
                {
                    this.RaiseOnResetInitMarketProductDatas(this, this.initMarketCodeRequests.Select(a=>a.MarketCode).ToList());
                }
            }

            return returnpageProducts;
        }

        /// <summary>
        /// 获取静态快照
        /// </summary>
        /// <param name="prodCode">产品代码</param>
        /// <param name="marketCode">市场类型代码</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override StaticSnapshot GetStaticSnapshot(string prodCode, string marketCode, Action<StaticSnapshot> callback = null)
        {
            // The session is chosen by market code; the operator constant is passed along with the
            // lookup.
            ISession session = this.FindSession(marketCode, QuoteTechnologyMethodConstant.OPERATORNO_DabQuoteAdapter_GetStaticSnapshot);

            // Function 3013 request with a single group 20030 record naming the product.
            IHsCommMessage requestMessage = session.CreateMessage(3, 3013, 0);

            IRecord record = requestMessage.SetGroup(20030).AddRecord();
            record.GetItem(48).SetString(prodCode, 0);
            record.GetItem(167).SetString(marketCode, 0);

            IHsCommMessage responseMessage;
            try
            {
                // Blocks for up to 10000 ms waiting for the reply.
                responseMessage = session.SyncCall(requestMessage, 10000);//requestMessage查询静态行情的请求包
            }
            catch (H5SessionException ex)
            {
                string extraInfo = "IRecordReader reader=responseRecord.ReadBy('+','=',precision,'+',tablecol.ToArray())";
                string innerMsg = string.Format("入参:{0},下行包内容:{1}", ex.ErrorNo, ex.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(innerMsg, extraInfo);
                requestMessage.Dispose();
                throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
            }

            // A reply without group 20030 is treated as an error. Both messages are disposed and
            // the reply's own ErrorNo and ErrorInfo are thrown.
            if (!responseMessage.IsExist(20030))
            {
                uint errorNo = responseMessage.ErrorNo;
                string errorInfo = responseMessage.ErrorInfo;

                string extraInfo = "IRecordReader reader=responseRecord.ReadBy('+','=',precision,'+',tablecol.ToArray())";
                string innerMsg = string.Format("下行包不存在RowBuffer为20031(LAST_QRY_DATA)的Group，ErrorNo{0},ErrorInfo:{1}", errorNo, errorInfo);
                QuoteAdapterLogger.Logger.LogError(innerMsg, extraInfo);
                requestMessage.Dispose();
                responseMessage.Dispose();
                throw new QuoteAdapterException((int)errorNo, errorInfo);
            }

            IGroup group = responseMessage.GetGroup(20030);
            // An empty group is handled the same way as a missing one, so the `GetRecord(0)` call
            // below always has a record to read.
            if (group.RecordCount == 0)
            {
                uint errorNo = responseMessage.ErrorNo;
                string errorInfo = responseMessage.ErrorInfo;

                string extraInfo = "IRecordReader reader=responseRecord.ReadBy('+','=',precision,'+',tablecol.ToArray())";
                string innerMsg = string.Format("下行包不存在RowBuffer为20031(LAST_QRY_DATA)的Group，ErrorNo{0},ErrorInfo:{1}", errorNo, errorInfo);
                QuoteAdapterLogger.Logger.LogError(innerMsg, extraInfo);
                requestMessage.Dispose();
                responseMessage.Dispose();
                throw new QuoteAdapterException((int)errorNo, errorInfo);
            }

            // Only the first record is read, even if the reply holds more than one.
            record = group.GetRecord(0);
            StaticSnapshot result = new StaticSnapshot();
            result.ProdCode = record.GetItem(48).GetString(0);
            result.MarketCode = record.GetItem(167).GetString(0);
            // Each flag is true only when the field equals 1; 0 or any other value gives false.
            result.RegFlag = (record.GetItem(215).GetInt32(0) == 1);
            result.PtccFlag = (record.GetItem(216).GetInt32(0) == 1);
            result.ProfitFlag = (record.GetItem(55295).GetInt32(0) == 1);
            result.VoteRightFlag = (record.GetItem(55296).GetInt32(0) == 1);

            requestMessage.Dispose();
            responseMessage.Dispose();
            return result;
        }

        /// <summary>
        /// Pre-name suggestions come straight from the cache; no SDK request is made.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<string> GetKeyboradWizardPreName(string key)
        {
            return base.CachedData.GetPreNameList(key);
        }


        /// <summary>
        /// Refreshes option products in place and returns nothing. Keys are grouped by the session
        /// registered for their `Mic`, keys whose `Mic` has no entry in `sessionsByMarket` are
        /// skipped, and one function 3001 request is sent per session.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateOptionSnapshot(IList<QuoteCode> productKeys, IList<string> returnFieldNames = null)
        {
            Dictionary<ISession, List<QuoteCode>> sessionGroups = new Dictionary<ISession, List<QuoteCode>>();
            foreach (QuoteCode productKey in productKeys)
            {
                if (this.sessionsByMarket.ContainsKey(productKey.Mic))
                {
                    // Sessions act as dictionary keys, so several markets that share one session
                    // are batched into one request.
                    if (!sessionGroups.ContainsKey(this.sessionsByMarket[productKey.Mic]))
                    {
                        sessionGroups.Add(this.sessionsByMarket[productKey.Mic], new List<QuoteCode>());
                    }

                    sessionGroups[this.sessionsByMarket[productKey.Mic]].Add(productKey);
                }
            }

            foreach (var kp in sessionGroups)
            {
                ISession session = kp.Key;

                // A fresh request is built for each session group; every key in the group becomes
                // one record of group 20030.
                IHsCommMessage requestMessage = session.CreateMessage(3, 3001, 0);
                IGroup group = requestMessage.SetGroup(20030);
                foreach (QuoteCode code in kp.Value)
                {
                    IRecord record = group.AddRecord();
                    record.GetItem(48).SetString(code.ProdCode, 0);
                    record.GetItem(167).SetString(code.MarketCode, 0);
                }

                // When field names are given, group 20057 lists them in item 20058, one record per
                // name; otherwise no field list is sent.
                if (returnFieldNames != null)
                {
                    IGroup groupIreturn = requestMessage.SetGroup(20057);

                    foreach (string code in returnFieldNames)
                    {
                        IRecord recordtemp = groupIreturn.AddRecord();
                        recordtemp.GetItem(20058).SetString(code, 0);
                    }
                }



                IHsCommMessage responseMessage = null;
                try
                {
                    // A session failure throws out of the loop, so sessions later in the
                    // dictionary are not refreshed.
                    responseMessage = session.SyncCall(requestMessage, 10000);//requestMessage查询静态行情的请求包
                }
                catch (H5SessionException ex)
                {
                    string extraInfo = "IRecordReader reader=responseRecord.ReadBy('+','=',precision,'+',tablecol.ToArray())";
                    string innerMsg = String.Format("入参:{0},下行包内容:{1}", ex.ErrorNo, ex.ErrorInfo);
                    QuoteAdapterLogger.Logger.LogError(innerMsg, extraInfo);
                    requestMessage.Dispose();
                    throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
                }


                // Each returned record is handed to `IRecordParseHelper.UpdateOptionProduct`,
                // which applies it; the parsed data is not collected here.
                group = responseMessage.GetGroup(20030);
                if (group != null)
                {
                    for (int i = 0, j = group.RecordCount; i < j; i++)
                    {
                        IRecord record = group.GetRecord(i);
                        IRecordParseHelper.UpdateOptionProduct(record);
                    }
                    

                    requestMessage.Dispose();
                    if (responseMessage != null)
                    {
                        responseMessage.Dispose();
                    }
                    
                    // The variables are cleared after disposal, so the next loop pass starts with
                    // new messages.
                    requestMessage = null;
                    responseMessage = null;
                }
            }


        }

        /// <summary>
        /// 请求行情的载入数据 字段类型为:20030(LAST_QRY_DATA) 的group
        /// </summary>
        /// <param name="productKeys"></param>
        /// <param name="session"></param>
        /// <param name="returnFieldNames"></param>
        /// <param name="callback"></param>
        /// <param name="onlyMarket"></param>
        /// <returns>包含品种快照的 产品集合</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<QuoteSnapshot> LoadProductsFromSync(IList<QuoteCode> productKeys,
            ISession session,
            IList<string> returnFieldNames = null,
            Action<IList<QuoteSnapshot>> callback = null,
            bool onlyMarket = false)
        {
            List<QuoteSnapshot> products = new List<QuoteSnapshot>();
            // A single function 3001 request is sent for all keys to the session the caller
            // supplies; the keys are not grouped by market here.
            IHsCommMessage requestMessage = session.CreateMessage(3, 3001, 0);
            IGroup group = requestMessage.SetGroup(20030);
            foreach (QuoteCode productKey in productKeys)
            {
                IRecord record = group.AddRecord();
                record.GetItem(48).SetString(productKey.ProdCode, 0);
                record.GetItem(167).SetString(productKey.MarketCode, 0);
            }

            // The optional field-name group 20057 is built the same way as in
            // `UpdateOptionSnapshot`.
            if (returnFieldNames != null)
            {
                IGroup groupIreturn = requestMessage.SetGroup(20057);

                foreach (string productKey in returnFieldNames)
                {
                    IRecord recordtemp = groupIreturn.AddRecord();
                    recordtemp.GetItem(20058).SetString(productKey, 0);
                }
            }



            IHsCommMessage responseMessage = null;
            try
            {
                responseMessage = session.SyncCall(requestMessage, 10000);//requestMessage查询静态行情的请求包
            }
            catch (H5SessionException ex)
            {
                string extraInfo = "IRecordReader reader=responseRecord.ReadBy('+','=',precision,'+',tablecol.ToArray())";
                string innerMsg = String.Format("入参:{0},下行包内容:{1}", ex.ErrorNo, ex.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(innerMsg, extraInfo);
                requestMessage.Dispose();
                throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
            }

            // Code properties are fetched only for keys whose `Mic` is futures data; `Distinct`
            // uses `QuoteCode`'s equality.
            IList<CodeProperty> cps = this.GetCodeProperty(productKeys.Where(m => MarketCodeConstant.IsFutureData(m.Mic)).Distinct().ToList());

            // The key is `ProdCode` + "_" + `HqTypeCode`, for example "ABC" and "XY" give
            // "ABC_XY". `ToDictionary` throws `ArgumentException` if two properties share a key. A
            // null `cps` leaves `cpDic` null and skips the expiry step.
            var cpDic = cps?.ToDictionary(m => m.ProdCode + "_" + m.HqTypeCode);

            group = responseMessage.GetGroup(20030);
            if (group != null)
            {
                for (int i = 0, j = group.RecordCount; i < j; i++)
                {
                    IRecord record = group.GetRecord(i);

                    string marketHaveNotExist;
                    // When a record names a market that is not known yet, `GetMarketList` is
                    // called for that market before the record is parsed.
                    if (!IRecordParseHelper.HasMarketInfo(record, out marketHaveNotExist))
                    {
                        this.GetMarketList(marketHaveNotExist);
                    }

                    QuoteSnapshot product = IRecordParseHelper.ParseToProduct(record);

                    // Futures products take `ExpireDate` from the property whose key matches their
                    // own `ProdCode` and `MarketCode`; others keep the parsed value.
                    if (MarketCodeConstant.IsFutureData(product.Mic) && cpDic != null && cpDic.ContainsKey(product.ProdCode + "_" + product.MarketCode))
                    {
                        product.ExpireDate = cpDic[product.ProdCode + "_" + product.MarketCode].ExpireDate;
                    }

                    products.Add(product);
                }

                requestMessage.Dispose();
                responseMessage.Dispose();
            }

            // If the reply has no group 20030, the list comes back empty.
            return products;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<TickSnapshot> GetTickSnapshot(string prodCode, string marketCode, uint startMinute, uint endMinute)
        {
            ISession session = this.FindSession(marketCode, QuoteTechnologyMethodConstant.OPERATORNO_DabQuoteAdapter_GetTickSnapshot);

            // Function 6008 puts code, market and the minute range directly on the message as
            // items 104 and 105, not inside a group.
            IHsCommMessage requestMessage = session.CreateMessage(3, 6008, 0);
            requestMessage.GetItem(48).SetString(prodCode, 0);
            requestMessage.GetItem(167).SetString(marketCode, 0);
            requestMessage.GetItem(104).SetInt32(startMinute, 0);
            requestMessage.GetItem(105).SetInt32(endMinute, 0);

            IHsCommMessage responseMessage;
            try
            {
                responseMessage = session.SyncCall(requestMessage, 10000);
            }
            catch (H5SessionException ex)
            {
                string extraInfo = "IRecordReader reader=responseRecord.ReadBy('+','=',precision,'+',tablecol.ToArray())";
                string innerMsg = String.Format("入参:{0},下行包内容:{1}", ex.ErrorNo, ex.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(innerMsg, extraInfo);
                requestMessage.Dispose();
                throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
            }

            List<TickSnapshot> tickSnapshotIntradays = new List<TickSnapshot>();
            //普通行情快照
            prodCode = responseMessage.GetItem(48).GetString(0);
            marketCode = responseMessage.GetItem(167).GetString(0);

            // Returns a pair: `First` is the divisor that turns raw integer prices into decimals,
            // and `Second` is the number of decimal places used when rounding bid and offer
            // prices.
            var builder = this.GetPriceScale(marketCode);

            IGroup responseGroup = responseMessage.GetGroup(20043);
            // A reply without group 20043 yields an empty list.
            if (responseGroup == null)
            {
                return tickSnapshotIntradays;
            }
            for (int i = 0; i < responseGroup.RecordCount; i++)
            {
                IRecord record = responseGroup.GetRecord(i);
                TickSnapshot tickSnapshot = new TickSnapshot();
                string date = record.GetItem(20041).GetInt32(0).ToString();
                string time = record.GetItem(20041).GetInt32(0).ToString();
                DateTime dt;
                // If the concatenated text does not parse, `DateTime` keeps its default value and
                // the tick is still added.
                if (DateTime.TryParseExact(date + time.PadLeft(9, '0'), "yyyyMMddHHmmssSSS", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dt))
                {
                    tickSnapshot.DateTime = dt;
                }
                tickSnapshot.ProdCode = prodCode;
                tickSnapshot.MarketCode = marketCode;
                // Prices are scaled but not rounded. Example: a raw value of 12346 with `First`
                // 1000 becomes 12.346.
                tickSnapshot.OpenPrice = Convert.ToDecimal((long)record.GetItem(10018).GetInt64(0)) / builder.First;
                tickSnapshot.HighPrice = Convert.ToDecimal((long)record.GetItem(332).GetInt64(0)) / builder.First;
                tickSnapshot.LowPrice = Convert.ToDecimal((long)record.GetItem(333).GetInt64(0)) / builder.First;
                tickSnapshot.LastPrice = Convert.ToDecimal((long)record.GetItem(31).GetInt64(0)) / builder.First;
                tickSnapshot.PreclosePrice = Convert.ToDecimal((long)record.GetItem(140).GetInt64(0)) / builder.First;
                tickSnapshot.Amount = (long)record.GetItem(95).GetInt64(0);
                tickSnapshot.BusinessAmount = record.GetItem(387).GetInt64(0); //业务总数量
                tickSnapshot.BusinessBalance = record.GetItem(8504).GetInt64(0);//业务总金额
                tickSnapshot.BusinessCount = record.GetItem(8503).GetInt32(0);//成交笔数
                tickSnapshot.BusinessDirection = (DealDirection)record.GetItem(109).GetInt32(0);//成交方向
                tickSnapshot.BusinessAmountDiff = (long)record.GetItem(20298).GetInt64(0);//成交量差
                tickSnapshot.BusinessBalanceDiff = (long)record.GetItem(20299).GetInt64(0);//成交额差
                tickSnapshot.BusinessCountDiff = (int)record.GetItem(20300).GetInt32(0);//成交笔数差

                // Group 10068 holds bid levels and group 10069 holds offer levels; either may be
                // absent, which leaves that side empty.
                IGroup bids = record.GetGroup(10068);
                IGroup offers = record.GetGroup(10069);


                List<BidOfferInfo> buyInfoLists = new List<BidOfferInfo>();
                List<BidOfferInfo> sellInfoLists = new List<BidOfferInfo>();
                if (bids != null)
                {
                    for (int j = 0; j < bids.RecordCount; j++)
                    {
                        BidOfferInfo buyInfo = new BidOfferInfo();
                        // `No` is the level's zero-based position in the group; `AmountShares`
                        // copies `Amount`, and `EntrustCount` is fixed at 1.
                        buyInfo.No = j;
                        IRecord r = bids.GetRecord(j);
                        buyInfo.Amount = (long)r.GetItem(39).GetInt64(0);
                        buyInfo.AmountShares = buyInfo.Amount;
                        // Bid and offer prices are rounded to `Second` places with `Math.Round`'s
                        // default midpoint rule. Example: raw 12346, `First` 1000, `Second` 2
                        // gives 12.35.
                        buyInfo.Price = Math.Round(Convert.ToDecimal((long)r.GetItem(20067).GetInt64(0)) / builder.First, builder.Second);
                        buyInfo.EntrustCount = 1;

                        buyInfoLists.Add(buyInfo);
                    }
                }
                if (offers != null)
                {
                    for (int j = 0; j < offers.RecordCount; j++)
                    {
                        // Offer levels reuse the bid parsing exactly and go into the sell list.
                        BidOfferInfo buyInfo = new BidOfferInfo();
                        buyInfo.No = j;
                        IRecord r = offers.GetRecord(j);
                        buyInfo.Amount = (long)r.GetItem(39).GetInt64(0);
                        buyInfo.AmountShares = buyInfo.Amount;
                        buyInfo.Price = Math.Round(Convert.ToDecimal((long)r.GetItem(20067).GetInt64(0)) / builder.First, builder.Second);
                        buyInfo.EntrustCount = 1;
                        sellInfoLists.Add(buyInfo);
                    }
                }
                tickSnapshot.BidInfos = buyInfoLists;
                tickSnapshot.OfferInfos = sellInfoLists;


                tickSnapshotIntradays.Add(tickSnapshot);
            }

            requestMessage.Dispose();
            responseMessage.Dispose();

            return tickSnapshotIntradays;
        }




        /// <summary>
        /// Looks up one product's type code with a function 3001 request whose group 20057 asks,
        /// via item 20069, for field 167 only. The result is field 167 of the first returned
        /// record.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GetTypeCode(string prodCode, string marketCode)
        {
            ISession session = this.FindSession(marketCode, QuoteTechnologyMethodConstant.OPERATORNO_DabQuoteAdapter_GetStaticSnapshot);

            IHsCommMessage requestMessage = session.CreateMessage(3, 3001, 0);
            IRecord record = requestMessage.SetGroup(20030).AddRecord();
            record.GetItem(48).SetString(prodCode, 0);
            record.GetItem(167).SetString(marketCode, 0);
            requestMessage.SetGroup(20057).AddRecord().GetItem(20069).SetInt32(167, 0);

            IHsCommMessage responseMessage;
            try
            {
                responseMessage = session.SyncCall(requestMessage, 10000);//requestMessage查询静态行情的请求包
            }
            catch (H5SessionException ex)
            {
                string extraInfo = "IRecordReader reader=responseRecord.ReadBy('+','=',precision,'+',tablecol.ToArray())";
                string innerMsg = string.Format("入参:{0},下行包内容:{1}", ex.ErrorNo, ex.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(innerMsg, extraInfo);
                requestMessage.Dispose();
                // Unlike the other SDK methods, a session failure returns an empty string instead
                // of throwing.
                return string.Empty;
            }

            // A missing or empty group 20030 also returns an empty string, after logging and
            // disposing both messages.
            if (!responseMessage.IsExist(20030) || responseMessage.GetGroup(20030).RecordCount == 0)
            {
                uint errorNo = responseMessage.ErrorNo;
                string errorInfo = responseMessage.ErrorInfo;

                string extraInfo = "IRecordReader reader=responseRecord.ReadBy('+','=',precision,'+',tablecol.ToArray())";
                string innerMsg = string.Format("下行包不存在RowBuffer为20031的Group，ErrorNo{0},ErrorInfo:{1}", errorNo, errorInfo);
                QuoteAdapterLogger.Logger.LogError(innerMsg, extraInfo);
                requestMessage.Dispose();
                responseMessage.Dispose();
                return string.Empty;
            }

            // The result group is known to hold at least one record here.
            string result = responseMessage.GetGroup(20030).GetRecord(0).GetItem(167).GetString(0);

            requestMessage.Dispose();
            responseMessage.Dispose();

            return result;
        }
    }

}
