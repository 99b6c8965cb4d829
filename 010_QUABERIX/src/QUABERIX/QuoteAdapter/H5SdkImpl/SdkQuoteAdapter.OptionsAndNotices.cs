/*
 * Wraps quote-server requests and cached market data to answer option and reference queries:
 * ex-rights history, cached snapshots, option underlyings, filtered option contract lists, option
 * varieties, notices, trading sessions and keyboard-wizard code lookups. The server-backed methods
 * build a message on an H5 session, send it with a synchronous 15-second call, read the reply's
 * record groups into model objects, and dispose both messages afterwards. Session errors from that
 * call become QuoteAdapterException after the request message is disposed. The cache-backed
 * methods read CachedData. The option methods share a fixed mapping between option market codes
 * and underlying market codes.
 */
using Alnonex.H5.SDK;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.Common.Models.Quote.Model;
using QUABERIX.QuoteAdapter.H5SdkImpl.Common;
using QUABERIX.QuoteAdapter.QuoteCommon;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace QUABERIX.QuoteAdapter.H5SdkImpl
{
    public partial class SdkQuoteAdapter : VirtualQuoteBase
    {
        /// <summary>
        /// Sends one request for all given products and returns one ExeRightGroup per product
        /// record whose reply carries an ex-rights subgroup. Null or empty input returns null, as
        /// does a reply without the product group. When start or end is zero or negative it is left
        /// out of the request.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<ExeRightGroup> GetExeRightsByDate(List<QuoteCode> quoteCodes, int start = 0, int end = 0)
        {
            ISession session;
            IHsCommMessage hisMsg;
            if ((quoteCodes == null) || (quoteCodes.Count <= 0))
            {
                return null;
            }
            IList<ExeRightGroup> list = null;
            // Session lookup and request type are fixed. The same message layout is read back from
            // the reply group 0x4e1e below.
            session = FindSession("", ResourceStrings.ResourceTable.lM9FGdXZpU(10862));
            hisMsg = session.CreateMessage(3, 2009, 0);
            // The bounds are cast to uint only after the positive check, so a negative value can
            // never wrap into a huge date.
            if (start > 0)
                hisMsg.GetItem(20048).SetInt32((uint)start, 0);
            if (end > 0)
                hisMsg.GetItem(20049).SetInt32((uint)end, 0);
            // Request and reply both use the product group 0x4e1e, which is how product records in
            // the reply are located.
            IGroup prodGroup = hisMsg.SetGroup(0x4e1e);
            quoteCodes.ForEach(item =>
            {
                // Each product adds two records: the first carries only the market code, and the
                // second carries the product code and market code.
                prodGroup.AddRecord().GetItem(0xa7).SetString(item.MarketCode, 0);
                IRecord record = prodGroup.AddRecord();
                record.GetItem(0x30).SetString(item.ProdCode, 0);
                record.GetItem(0xa7).SetString(item.MarketCode, 0);
            });
            IHsCommMessage objBody = null;
            try
            {
                // If the session throws, objBody stays null and the finally block below is never
                // entered. That is why the request message is disposed here, before the exception
                // is wrapped.
                objBody = session.SyncCall(hisMsg, 15000);
            }
            catch (H5SessionException ex)
            {
                hisMsg.Dispose();
                throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
            }
            try
            {
                // A return from inside this try still runs the finally, so both messages are
                // disposed on the null-group path as well.
                IGroup resultGroup = objBody.GetGroup(0x4e1e);
                if (resultGroup == null)
                {
                    return null;
                }
                IRecord productRecord = null;
                list = new List<ExeRightGroup>();
                // Null records are skipped rather than ending the loop, so one bad record does not
                // drop the rest.
                for (int j = 0; j < resultGroup.RecordCount; j++)
                {
                    productRecord = resultGroup.GetRecord(j);
                    if (productRecord != null)
                    {
                        ExeRightGroup group = new ExeRightGroup();
                        group.HqTypeCode = productRecord.GetItem(0xa7).GetString(0);
                        group.ProdCode = productRecord.GetItem(0x30).GetString(0);
                        // Ex-rights rows sit in a nested group under each product record. Products
                        // lacking that group are left out of the result entirely instead of
                        // appearing with an empty array.
                        IGroup exRightsGroup = productRecord.GetGroup(0x4e76);
                        if (exRightsGroup != null)
                        {
                            IRecord exRightsRecord = null;
                            for (int k = 0; k < exRightsGroup.RecordCount; k++)
                            {
                                exRightsRecord = exRightsGroup.GetRecord(k);
                                if (exRightsRecord != null)
                                {
                                    ExeRightInfo info = new ExeRightInfo();
                                    // The date is read from field 0xa7 as an Int32 on the nested
                                    // record, the same id that holds the market code as a string
                                    // on the product record.
                                    info.Date = (int)exRightsRecord.GetItem(0xa7).GetInt32(0);
                                    info.AllottedPS = (int)exRightsRecord.GetItem(0x33).GetInt32(0);
                                    info.RationedPS = (int)exRightsRecord.GetItem(0x34).GetInt32(0);
                                    // The raw Int64 becomes a decimal unchanged, with no scaling
                                    // applied. A stored 1250 yields RationedPX 1250.
                                    info.RationedPX = Convert.ToDecimal(exRightsRecord.GetItem(0x35).GetInt64(0));
                                    info.BonusPS = (int)exRightsRecord.GetItem(0x36).GetInt32(0);
                                    group.ExeRightInfoArray.Add(info);
                                }
                            }
                            // A product is added once, after all its ex-rights rows have been
                            // gathered.
                            list.Add(group);
                        }
                    }
                }
            }
            finally
            {
                // Disposes both reply and request on every exit from the reading block, including
                // the early null return and any exception thrown while reading.
                objBody.Dispose();
                objBody = null;
                hisMsg.Dispose();
                hisMsg = null;
            }

            return list;
        }

        /// <summary>
        /// 根据代码和类型返回 QuoteSNapShot
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override QuoteSnapshot GetSnapshotByCache(string prodCode, string marketCode)
        {
            // Blank or whitespace codes short-circuit to null. Note the cache takes market code
            // first, then product code.
            if (string.IsNullOrWhiteSpace(prodCode) || string.IsNullOrWhiteSpace(marketCode))
            {
                return null;
            }
            // Every cache exception is swallowed and reported as null, so callers cannot tell a
            // lookup failure from a missing entry.
            try
            {
                return CachedData.GetQuoteSnapshot(marketCode, prodCode);
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns a snapshot for each underlying of the requested option markets, falling back to
        /// a bare placeholder when the cache lacks one. Null or empty input returns null. When
        /// disconnected, underlyings come from a local CSV file; when connected, they come from
        /// GetUnderlyingInfo. Any exception is logged and rethrown as QuoteAdapterException with
        /// code -100.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<QuoteSnapshot> GetUnderlyingList(List<string> marketCodes)
        {
            if ((marketCodes == null) || marketCodes.Count() == 0)
            {
                return null;
            }
            try
            {
                List<QuoteSnapshot> list = new List<QuoteSnapshot>();
                // Offline path: it needs no server, only the cache and a local file.
                if (!isConnected)
                {

                    foreach (string optionMarketCode in marketCodes)
                    {
                        List<QuoteSnapshot> optionContracts = null;
                        string underlyingMarketCode = string.Empty;
                        // Fixed mapping from option market to underlying market: 122→0401,
                        // 123→0411, 124→0421, 126→0431, and both 144 and 145→0441. Any other code
                        // is skipped with continue.
                        if (optionMarketCode == "122")
                        {
                            underlyingMarketCode = "0401";
                        }
                        else if (optionMarketCode == "123")
                        {
                            underlyingMarketCode = "0411";
                        }
                        else if (optionMarketCode == "124")
                        {
                            underlyingMarketCode = "0421";
                        }
                        else if (optionMarketCode == "126")
                        {
                            underlyingMarketCode = "0431";
                        }
                        else
                        {
                            if (optionMarketCode != "144")
                            {
                                if (optionMarketCode != "145")
                                {
                                    continue;
                                }
                                underlyingMarketCode = "0441";
                            }
                            else
                            {
                                underlyingMarketCode = "0441";
                            }
                        }
                        optionContracts = new List<QuoteSnapshot>();
                        // The file path is built from the application base directory plus four
                        // resource-table segments. The file is reopened and fully scanned once for
                        // each requested market code.
                        using (StreamReader reader = new StreamReader(Path.Combine(new string[] { AppDomain.CurrentDomain.BaseDirectory, ResourceStrings.ResourceTable.lM9FGdXZpU(9358), ResourceStrings.ResourceTable.lM9FGdXZpU(9372), ResourceStrings.ResourceTable.lM9FGdXZpU(9390), ResourceStrings.ResourceTable.lM9FGdXZpU(9420) })))
                        {
                            String line;
                            while ((line = reader.ReadLine()) != null)
                            {
                                // Each line must have at least 12 comma-separated columns. A
                                // shorter line makes the index or parse calls throw, which aborts
                                // the whole call through the outer catch.
                                string[] itemArray = line.Split(new char[] { ',' });
                                // Keeps rows whose market column starts with the requested option
                                // code, for example "122" matches "1221". Rows are de-duplicated
                                // by product code within this market only.
                                if (itemArray[1].StartsWith(optionMarketCode) && (!optionContracts.Exists(model => (model.ProdCode == itemArray[0]))))
                                {
                                    optionContracts.Add(new QuoteSnapshot
                                    {
                                        ProdCode = itemArray[0],
                                        MarketCode = itemArray[1],
                                        Underlying = itemArray[2],
                                        CallPut = itemArray[3],
                                        ExerciseType = itemArray[4],
                                        ExercisePrice = decimal.Parse(itemArray[5]),
                                        SharesPerHand = int.Parse(itemArray[6]),
                                        ExpireDate = int.Parse(itemArray[7]),
                                        ExerciseDate = int.Parse(itemArray[8]),
                                        Tradingphasecode = itemArray[9],
                                        SpecialMarker = itemArray[10],
                                        Position = long.Parse(itemArray[11])
                                    });
                                }
                            }
                        }
                        if (optionContracts != null)
                        {
                            // Underlyings are made distinct per option market. Because 144 and 145
                            // both map to 0441, an underlying listed under both is added once for
                            // each requested code.
                            foreach (string underlyingCode in (from model in optionContracts select model.Underlying).Distinct<string>())
                            {
                                if (!string.IsNullOrWhiteSpace(underlyingCode))
                                {
                                    // Looks up the underlying under the mapped underlying market,
                                    // not the option market. A miss yields a placeholder carrying
                                    // only product and market codes, so each non-blank underlying
                                    // produces an entry.
                                    QuoteSnapshot snap = CachedData.GetQuoteSnapshot(underlyingMarketCode, underlyingCode);
                                    if (snap == null)
                                    {
                                        snap = new QuoteSnapshot();
                                        snap.ProdCode = underlyingCode;
                                        snap.MarketCode = underlyingMarketCode;
                                    }
                                    if (snap != null)
                                    {
                                        list.Add(snap);
                                    }

                                }
                            }
                        }
                    }
                    return list;
                }

                // Connected path: one entry per UnderlyingInfo with both code fields set. There is
                // no de-duplication here, so an underlying returned for several markets appears
                // several times.
                foreach (List<UnderlyingInfo> infos in GetUnderlyingInfo(marketCodes).Values)
                {
                    foreach (UnderlyingInfo info in infos)
                    {
                        if (!string.IsNullOrEmpty(info.Underlying) && !string.IsNullOrEmpty(info.UnderlyingHqTypeCode))
                        {
                            QuoteSnapshot quoteSnapshot = CachedData.GetQuoteSnapshot(info.UnderlyingHqTypeCode, info.Underlying);
                            if (quoteSnapshot == null)
                            {
                                quoteSnapshot = new QuoteSnapshot();
                                quoteSnapshot.ProdCode = info.Underlying;
                                quoteSnapshot.MarketCode = info.UnderlyingHqTypeCode;
                            }
                            list.Add(quoteSnapshot);
                        }
                    }
                        
                }
                return list;
            }
            catch (System.Exception ex)
            {
                // The logger receives a resource-table message and name; the original exception
                // travels only as the inner exception of the rethrow.
                var name = ResourceStrings.ResourceTable.lM9FGdXZpU(10926);
                QuoteAdapterLogger.Logger.LogError(ResourceStrings.ResourceTable.lM9FGdXZpU(11028), name);
                throw new QuoteAdapterException(-100, "", ex);
            }
        }

        /// <summary>
        /// Builds an option contract list from cached market snapshots, narrowed by call/put, by
        /// moneyness band, by expiry and by underlying, then sorted by product code. A missing
        /// market list, blank CallPut, or empty RFV or underlying list returns an empty list. Any
        /// exception inside the try also returns an empty list, never null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<QuoteSnapshot> GetProductList(OptionFilterParam param)
        {
            // These guards run outside the try, so a null param, RFVValues or
            // UnderlyingQuoteModels throws to the caller instead of yielding an empty list.
            if (param.MarketCodes == null || param.MarketCodes.Count() == 0)
            {
                return new List<QuoteSnapshot>();
            }
            if (string.IsNullOrWhiteSpace(param.CallPut))
            {
                return new List<QuoteSnapshot>();
            }
            if (param.RFVValues.Count() == 0)
            {
                return new List<QuoteSnapshot>();
            }
            if (param.UnderlyingQuoteModels.Count() == 0)
            {
                return new List<QuoteSnapshot>();
            }
            try
            {
                List<QuoteSnapshot> result = new List<QuoteSnapshot>();
                List<QuoteSnapshot> contracts = new List<QuoteSnapshot>();
                List<QuoteSnapshot> filteredContracts = new List<QuoteSnapshot>();
                foreach (string marketCode in param.MarketCodes)
                {
                    // Every market listed by GetMarketList for this code contributes its cached
                    // ProductGrp. A market with no cached snap contributes nothing.
                    IEnumerable<QuoteSnapshot> source = this.GetMarketList(marketCode).SelectMany(item => CachedData.GetMarketSnap(item.MarketCode)?.ProductGrp ?? Enumerable.Empty<QuoteSnapshot>());
                    List<QuoteSnapshot> collection = (source == null) ? null : source.ToList<QuoteSnapshot>();
                    contracts.AddRange(collection);
                }

                // "All1" disables the call/put filter. Any other value keeps only contracts whose
                // CallPut matches it case-insensitively.
                if (param.CallPut != "All1")
                {
                    contracts = (from item in contracts
                             where string.Compare(item.CallPut, param.CallPut, StringComparison.OrdinalIgnoreCase) == 0
                             select item).ToList<QuoteSnapshot>();
                }
                // Three or more RFV values skip strike filtering entirely (see the else below).
                // Fewer values filter strikes against the underlyings' last prices.
                if (param.RFVValues.Count() < 3)
                {
                    // Fetches fresh snapshots for all requested underlyings. Each one defines its
                    // own strike band below.
                    IList<QuoteSnapshot> underlyingSnapshots = this.GetSnapshot(param.UnderlyingQuoteModels, null, null);
                    foreach (RFVValue value in param.RFVValues)
                    {
                        switch (value)
                        {
                            case RFVValue.RealValue:
                                foreach (QuoteSnapshot quoteSnap in underlyingSnapshots)
                                {
                                    // A contract passes when its strike lies within LastPrice ±
                                    // LastPrice × configured percentage. For example, LastPrice
                                    // 2.50 and 0.1 give the band [2.25, 2.75]. After the filter
                                    // above, only the "==" query can add items unless CallPut is
                                    // "All1". A contract matching several underlyings' bands or
                                    // several RFV values is added more than once.
                                    filteredContracts.AddRange(from item in contracts
                                                   where string.Compare(item.CallPut, param.CallPut, StringComparison.OrdinalIgnoreCase) == 0
                                                   where (item.ExercisePrice <= (quoteSnap.LastPrice + (quoteSnap.LastPrice * TradeConfigProvider.Instance.GetPercentageOfKeyBoardWizard))) && (item.ExercisePrice >= (quoteSnap.LastPrice - (quoteSnap.LastPrice * TradeConfigProvider.Instance.GetPercentageOfKeyBoardWizard)))
                                                   select item);
                                    filteredContracts.AddRange(from item in contracts
                                                   where string.Compare(item.CallPut, param.CallPut, StringComparison.OrdinalIgnoreCase) != 0
                                                   where (item.ExercisePrice <= (quoteSnap.LastPrice + (quoteSnap.LastPrice * TradeConfigProvider.Instance.GetPercentageOfKeyBoardWizard))) && (item.ExercisePrice >= (quoteSnap.LastPrice - (quoteSnap.LastPrice * TradeConfigProvider.Instance.GetPercentageOfKeyBoardWizard)))
                                                   select item);
                                }
                                break;

                            case RFVValue.FlatValue:
                                foreach (QuoteSnapshot quoteSnap in underlyingSnapshots)
                                {
                                    filteredContracts.AddRange(from item in contracts
                                                   where string.Compare(item.CallPut, param.CallPut, StringComparison.OrdinalIgnoreCase) != 0
                                                   where (item.ExercisePrice <= (quoteSnap.LastPrice + (quoteSnap.LastPrice * TradeConfigProvider.Instance.GetPercentageOfKeyBoardWizard))) && (item.ExercisePrice >= (quoteSnap.LastPrice - (quoteSnap.LastPrice * TradeConfigProvider.Instance.GetPercentageOfKeyBoardWizard)))
                                                   select item);
                                }
                                break;

                            case RFVValue.VirtualValue:
                                foreach (QuoteSnapshot quoteSnap in underlyingSnapshots)
                                {
                                    filteredContracts.AddRange(from item in contracts
                                                   where string.Compare(item.CallPut, param.CallPut, StringComparison.OrdinalIgnoreCase) == 0
                                                   where (item.ExercisePrice <= (quoteSnap.LastPrice + (quoteSnap.LastPrice * TradeConfigProvider.Instance.GetPercentageOfKeyBoardWizard))) && (item.ExercisePrice >= (quoteSnap.LastPrice - (quoteSnap.LastPrice * TradeConfigProvider.Instance.GetPercentageOfKeyBoardWizard)))
                                                   select item);
                                    filteredContracts.AddRange(from item in contracts
                                                   where string.Compare(item.CallPut, param.CallPut, StringComparison.OrdinalIgnoreCase) != 0
                                                   where (item.ExercisePrice <= (quoteSnap.LastPrice + (quoteSnap.LastPrice * TradeConfigProvider.Instance.GetPercentageOfKeyBoardWizard))) && (item.ExercisePrice >= (quoteSnap.LastPrice - (quoteSnap.LastPrice * TradeConfigProvider.Instance.GetPercentageOfKeyBoardWizard)))
                                                   select item);
                                }
                                break;
                        }
                    }
                }
                else
                {
                    // Shares the same list instance instead of copying, which is fine because
                    // later steps only reassign or read it.
                    filteredContracts = contracts;
                }
                // Nullable comparison: only contracts whose ExpireDate equals the given value
                // remain.
                if (param.ExpireDate.HasValue)
                {
                    filteredContracts = (from item in filteredContracts
                             where item.ExpireDate == param.ExpireDate
                             select item).ToList<QuoteSnapshot>();
                }
                // Final match on underlying product code, case-insensitive. Contracts of
                // underlyings not requested are dropped here even if they passed the band filter
                // for another underlying's price.
                foreach (QuoteCode underlying in param.UnderlyingQuoteModels)
                {
                    result.AddRange(from item in filteredContracts
                                    where string.Compare(item.Underlying, underlying.ProdCode, StringComparison.OrdinalIgnoreCase) == 0
                                    select item);
                }
                // Sorts by ProdCode with the default string ordering. Duplicates from the band
                // step are kept.
                return (from item in result
                        orderby item.ProdCode
                        select item).ToList<QuoteSnapshot>();
            }
            catch
            {
                return new List<QuoteSnapshot>();
            }

        }

        /// <summary>
        /// Lists one variety entry per underlying found in each option market's cached product
        /// group. It walks a fixed list of underlying markets, maps each to its option market, and
        /// needs no arguments or server call unless a snapshot is missing from the cache.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<OptionContractVarietyModel> GetOptionContractVarietyList()
        {
            List<OptionContractVarietyModel> list = new List<OptionContractVarietyModel>();
            // Fixed underlying markets, walked in this order. 0441 maps to option market 144.
            List<string> underlyingMarketCodes = new List<string>();
            underlyingMarketCodes.Add("0401");
            underlyingMarketCodes.Add("0411");
            underlyingMarketCodes.Add("0421");
            underlyingMarketCodes.Add("0431");
            underlyingMarketCodes.Add("0441");
            foreach (string underlyingMarketCode in underlyingMarketCodes)
            {
                string optionMarketCode = string.Empty;
                if (underlyingMarketCode == "0401")
                {
                    optionMarketCode = "122";
                }
                else if (underlyingMarketCode == "0411")
                {
                    optionMarketCode = "123";
                }
                else if (underlyingMarketCode == "0421")
                {
                    optionMarketCode = "124";
                }
                else if (underlyingMarketCode == "0431")
                {
                    optionMarketCode = "126";
                }
                else if (underlyingMarketCode == "0441")
                {
                    optionMarketCode = "144";
                }
                else
                {
                    if (underlyingMarketCode != "0451")
                    {
                        continue;
                    }
                    optionMarketCode = "145";
                }
                List<QuoteSnapshot> underlyingSnapshots = new List<QuoteSnapshot>();
                // A market whose snap is not cached adds nothing. Its underlyings are then never
                // looked up.
                ConcurrentBag<QuoteSnapshot> productGrp = base.CachedData.GetMarketSnap(optionMarketCode)?.ProductGrp;
                if (productGrp != null)
                {
                    // Distinct underlying codes from the option contracts. Blank codes are
                    // skipped.
                    foreach (string underlyingCode in (from item in productGrp select item.Underlying).Distinct<string>())
                    {
                        if (!string.IsNullOrWhiteSpace(underlyingCode))
                        {
                            // The cache is searched under the option market code. On a miss,
                            // base.GetSnapshot is asked with that same market code, and a null
                            // from it drops the underlying.
                            QuoteSnapshot quoteSnapshot = base.CachedData.GetQuoteSnapshot(optionMarketCode, underlyingCode);
                            if (quoteSnapshot == null)
                            {
                                quoteSnapshot = base.GetSnapshot(underlyingCode, optionMarketCode, null, null);
                            }
                            if (quoteSnapshot != null)
                            {
                                underlyingSnapshots.Add(quoteSnapshot);
                            }
                        }
                    }
                    foreach (QuoteSnapshot underlyingSnapshot in underlyingSnapshots)
                    {
                        OptionContractVarietyModel item = new OptionContractVarietyModel();
                        item.UnderlyingMarketCode = underlyingMarketCode;
                        item.UnderlyingProdCode = underlyingSnapshot.ProdCode;
                        item.OptionMarketCode = optionMarketCode;
                        // OptionVarity keeps ProdCode as is when it equals one resource-table
                        // value. Otherwise every match of a resource-table regex pattern is
                        // removed from ProdCode.
                        item.OptionVarity = ResourceStrings.ResourceTable.lM9FGdXZpU(11064) == underlyingSnapshot.ProdCode ? underlyingSnapshot.ProdCode : Regex.Replace(underlyingSnapshot.ProdCode, ResourceStrings.ResourceTable.lM9FGdXZpU(11080), "");
                        list.Add(item);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Requests notices for each market and notice type pair in one call and flattens all
        /// returned notice records into one list. Null or empty input, a missing product group or a
        /// missing reply group returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<NoticeInfo> GetNoticeList(List<NoticeQueryParam> noticeParam)
        {
            ISession session;
            IHsCommMessage hisMsg;
            if ((noticeParam == null) || (noticeParam.Count <= 0))
            {
                return null;
            }


            List<NoticeInfo> list = null;
            session = FindSession("", ResourceStrings.ResourceTable.lM9FGdXZpU(11088));
            // This request shares the 0x4e1e group layout with the ex-rights request, keyed by
            // market code in field 0xa7.
            hisMsg = session.CreateMessage(3, 2012, 0);
            IGroup prodGroup = hisMsg.SetGroup(0x4e1e);
            if (prodGroup == null)
            {
                return null;
            }
            // One record per query parameter holds the market code and notice type. A nested group
            // is also opened on each record.
            noticeParam.ForEach(item =>
            {
                IRecord record = prodGroup.AddRecord();
                record.GetItem(0xa7).SetString(item.MarketCode, 0);
                IGroup group2 = record.SetGroup(0xd79a);
                // NoticeType is passed straight to SetInt32, unlike the explicit uint casts in the
                // ex-rights request.
                record.GetItem(55313).SetInt32(item.NoticeType, 0);

            });
            IHsCommMessage objBody = null;
            try
            {
                // As in GetExeRightsByDate, a session failure disposes the request here because
                // the finally below only covers reply reading.
                objBody = session.SyncCall(hisMsg, 15000);
            }
            catch (H5SessionException ex)
            {
                hisMsg.Dispose();
                throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
            }
            try
            {
                IGroup resultGroup = objBody.GetGroup(0x4e1e);
                if (resultGroup == null)
                {
                    return null;
                }
                IRecord marketRecord = null;
                list = new List<NoticeInfo>();
                for (int j = 0; j < resultGroup.RecordCount; j++)
                {
                    marketRecord = resultGroup.GetRecord(j);
                    if (marketRecord != null)
                    {
                        // The market code is read and discarded, so notices in the result are not
                        // tagged with their market.
                        marketRecord.GetItem(0xa7).GetString(0);
                        // If any market record lacks a notice group, the whole call returns null
                        // and notices already gathered from earlier markets are dropped.
                        IGroup noticeGroup = marketRecord.GetGroup(0xd812);
                        if (noticeGroup == null)
                        {
                            return null;
                        }
                        IRecord noticeRecord = null;
                        for (int k = 0; k < noticeGroup.RecordCount; k++)
                        {
                            noticeRecord = noticeGroup.GetRecord(k);
                            if (noticeRecord != null)
                            {
                                // Each notice record is converted by IRecordParseHelper, and
                                // records in the group are appended in reply order.
                                list.Add(IRecordParseHelper.ParseToNoticeInfo(noticeRecord));
                            }
                        }
                    }
                }
            }
            finally
            {
                // Runs for both early null returns and normal completion, disposing reply and
                // request.
                objBody.Dispose();
                objBody = null;
                hisMsg.Dispose();
                hisMsg = null;
            }

            return list;
        }

        /// <summary>
        /// Returns the cached trading sessions for one product. Blank codes, a product missing from
        /// the cache, or any exception give null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<TradeSection> GetTradeSectionsByCache(string quoteCode, string marketCode)
        {
            if (string.IsNullOrWhiteSpace(quoteCode) || string.IsNullOrWhiteSpace(marketCode))
            {
                return null;
            }
            try
            {
                MarketSnap snap = CachedData.GetMarketSnap(marketCode);
              var prodSnap = CachedData.GetQuoteSnapshot(marketCode, quoteCode);
                // The product snapshot is required on both paths because it supplies either the
                // sections or the TradeTimeIndex.
                if (prodSnap == null) return null;
                // Without a market snap, the product's own MarketInfo sections are copied into a
                // new list. A missing MarketInfo or section list gives null.
                if (snap == null)
                {

                    return prodSnap.MarketInfo?.TradeSections?.ToList<TradeSection>();
                }

                // Picks the market's trade-time group whose index equals the product's. No match
                // gives null. More than one match makes SingleOrDefault throw, which the catch
                // turns into null.
                return snap.TradeTimeGrp.SingleOrDefault(item => item.TradeTimeIndex == prodSnap.TradeTimeIndex)?.TradeSectionGrp;
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// Asks the server for codes matching prodCode, limited to maxValue hits and optionally to
        /// the listed markets. Each hit is returned as a snapshot carrying only code, name and
        /// market. An empty reply gives an empty list, not null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<QuoteSnapshot> GetKeyboradWizardFromServer(string prodCode, int maxValue = 20, IList<string> hqTypeCodeGroup = null)
        {
            ISession session = ResolveSession(ResourceStrings.ResourceTable.lM9FGdXZpU(11118));
            List<QuoteSnapshot> list = new List<QuoteSnapshot>();
            IHsCommMessage hismsg = session.CreateMessage(3, 3002, 0);
            // The query text is trimmed and upper-cased. A null prodCode throws here, before any
            // request is sent.
            hismsg.GetItem(0x30).SetString(prodCode.Trim().ToUpper(), 0);
            // Convert.ToUInt32 throws OverflowException for a negative maxValue. This happens
            // outside the try, so the request message is not disposed in that case.
            hismsg.GetItem(0x4e5e).SetInt32(Convert.ToUInt32(maxValue), 0);
            // The market filter group is always added. It stays empty when hqTypeCodeGroup is
            // null.
            IGroup group = hismsg.SetGroup(0x4e36);
            if (hqTypeCodeGroup != null)
            {
                foreach (string code in hqTypeCodeGroup)
                {
                    group.AddRecord().GetItem(0xa7).SetString(code, 0);
                }
            }
            IHsCommMessage msg = null;
            try
            {
                msg = session.SyncCall(hismsg, 15000);
            }
            catch (H5SessionException ex)
            {
                hismsg.Dispose();
                throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
            }
            try
            {
                // Unlike the other requests, records are read from the reply body via GetBody().
                IGroup resultGroup = msg.GetBody().GetGroup(0x4e1e);
                IRecord record = null;
                if (resultGroup != null)
                {
                    QuoteSnapshot item = null;
                    for (int i = 0; i < resultGroup.RecordCount; i++)
                    {
                        record = resultGroup.GetRecord(i);
                        if (record != null)
                        {
                            item = new QuoteSnapshot();
                            item.ProdCode = record.GetItem(0x30).GetString(0);
                            item.Name = record.GetItem(0x37).GetString(0);
                            item.MarketCode = record.GetItem(0xa7).GetString(0);
                            list.Add(item);
                        }
                    }
                    return list;
                }

                return list;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // Disposes reply then request after a normal return or a reading error. Reading
                // errors are rethrown unchanged by the catch above.
                msg.Dispose();
                hismsg.Dispose();
                msg = null;
                hismsg = null;
            }

        }
    }
}
