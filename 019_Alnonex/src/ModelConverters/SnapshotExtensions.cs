/*
 * Converts h5api feed objects into QUABERIX model snapshots: market lists, per-instrument quote
 * snapshots with depth, NEEQ order data, CUhq bank structures, bond quotes, new-bond orders and
 * trades, and Hkvcm and Hkcas snapshots. Most QuoteSnapshot builders fetch the stored snapshot for
 * an instrument from the shared quoteDataSource and overwrite its fields from the feed. They then
 * attach market info through AssignMarketInfo. When an updating mode is passed, they compare the
 * result against a clone taken before the update and return null if nothing changed.
 * quoteDataSource must be assigned before any builder or AssignMarketInfo runs, and syncRoot
 * serialises only BuildRealTimeSnapshot. The Bank, Bond and NewBond converters create new objects
 * by copying getters, and do not read quoteDataSource.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Alnonex.Framework.Communication;
using QUABERIX.Common.Models;
using QUABERIX.Adapter.Quote;
using HSUCF.Log;
using QUABERIX.QuoteAdapter.QuoteCommon;
using h5apiCharp;
using Markets;
using Sessions;

namespace ModelConverters
{
    /// <summary>
    /// Holds only extension methods and two static fields. All state shared between calls lives in
    /// quoteDataSource and syncRoot.
    /// </summary>
    static class SnapshotExtensions
    {
		/// <summary>
		/// Store of existing quote snapshots and market types. Every QuoteSnapshot builder and
		/// AssignMarketInfo reads it without a null check, so it has to be assigned before the
		/// first call. Being internal, it is set from elsewhere in the assembly.
		/// </summary>
		internal static QUABERIX.QuoteAdapter.QuoteCommon.QuoteData quoteDataSource;
		/// <summary>
		/// Lock object taken only by BuildRealTimeSnapshot. The other builders update snapshots
		/// without holding it.
		/// </summary>
		static object syncRoot = new object();
        /// <summary>
        /// CodeType values that BuildStockQuoteSnapshot compares with IStockInitInfo.CodeType. They
        /// decide whether TotalBalance gets a factor of 100 before the average price is derived.
        /// CodeTypeStock is also the 0 passed as code type in ToBondQdbjSnapshotFromQuote.
        /// </summary>
        const int CodeTypeStock = 0;
        const int CodeTypeFund = 4352;
        const int CodeTypeFxRate = 4608;

        /// <summary>
        /// Every converter here carries NoInlining, so the JIT never inlines it into a caller and
        /// each converter keeps its own frame in stack traces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static QUABERIX.Common.Models.MarketSnap BuildMarketSnapshot(this IMarketOverview c)
        {
            // Builds a market-level list in which each instrument carries only static data. That
            // data is the upper-cased code, the name, the instrument market code, the previous
            // close, and the first-letter pinyin of the name. No live prices are read.
            MarketSnap m = new MarketSnap();
            // MicAbbr comes from the market type alone, whereas each item below gets an
            // instrument-level code from the market type combined with its own CodeType.
            m.MicAbbr = MarketCatalog.MarketRegistry.GetExchangeCode(c.MarketType);
            // A ConcurrentBag keeps no insertion order, so consumers cannot rely on items coming
            // back in index order. A TotalCount of 0 leaves the bag empty and the market snapshot
            // is still returned.
            m.ProductGrp = new ConcurrentBag<QuoteSnapshot>();
            // InitDate and MarketDate both take the overview's TradeDate. Every item then copies
            // MarketDate from the market snapshot, so all items share one date.
            m.InitDate = c.TradeDate;
            m.MarketDate = c.TradeDate;

            IStockInitInfo stockInitInfo;
            // TotalCount bounds the index passed to GetStockInitInfo, so indices run from 0 to
            // TotalCount - 1.
            int count = c.TotalCount;
            QuoteSnapshot quoteSnapshot;

            int iMktType = c.MarketType;
            for (int i = 0; i < count; i++)
            {
                // A new QuoteSnapshot is made per index. This method never consults
                // quoteDataSource, so stored snapshots are not reused here.
                quoteSnapshot = new QuoteSnapshot();
                stockInitInfo = c.GetStockInitInfo(i);
                // Codes are upper-cased only in this method. The quote builders below use
                // StockCode exactly as the feed gives it when looking up stored snapshots.
                quoteSnapshot.ProdCode = stockInitInfo.StockCode.ToUpper();
                quoteSnapshot.Name = stockInitInfo.StockName;
                // Uses the overview's market type for every item but each item's own CodeType, so
                // items in one market can get different instrument codes.
                quoteSnapshot.MarketCode = MarketCatalog.MarketRegistry.GetInstrumentCode(iMktType, stockInitInfo.CodeType);
                quoteSnapshot.PreClose = stockInitInfo.PrevPrice;
                // Without any trade data yet, the change base is simply the previous close.
                quoteSnapshot.ChangeBasePrice = quoteSnapshot.PreClose;
                // Computed from the name just assigned, so it follows StockName.
                quoteSnapshot.PinYinSpelling = PinYin.GetFirstPinyin(quoteSnapshot.Name);
                quoteSnapshot.MarketDate = m.MarketDate;
                m.ProductGrp.Add(quoteSnapshot);
            }

            return m;
        }

        /// <summary>
        /// General quote builder. It fills settlement, position and change figures, uses previous
        /// settlement as the change base when it is non-zero, and keeps volumes and depth sizes as
        /// raw feed values. When m is non-zero, it returns null if nothing changed compared with
        /// the stored snapshot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static QuoteSnapshot BuildQuoteSnapshot(this IStockInfo c, QUABERIX.QuoteAdapter.H5ApiImpl.Common.SnapUpdatingMode m = 0)
        {
            // The init info supplies the code, name, market type and CodeType that identify the
            // instrument.
            IStockInitInfo initInfo = c.GetInItInfo();
            string prodCode = initInfo.StockCode;
            // Market type and CodeType form the instrument market code, which together with the
            // raw StockCode is the key for the stored snapshot.
            string marketCode = MarketCatalog.MarketRegistry.GetInstrumentCode(initInfo.MarketType, initInfo.CodeType);
            // The fields below are written into the object returned here, so a stored snapshot is
            // updated rather than replaced.
            QuoteSnapshot quote = quoteDataSource.GetQuoteSnapshot(marketCode, prodCode);
            QuoteSnapshot quoteClone = null;
            // The clone captures the stored state before any field is overwritten, and only the
            // change check at the end reads it. It stays null when nothing was stored.
            if (quote != null)
                quoteClone = QuoteSnapshot.Clone(quote);
            if (quote == null)
            {
                // A fresh snapshot gets identity fields only, and every price field keeps its
                // default until the feed data below fills it.
                quote = new QuoteSnapshot
                {
                    ProdCode = prodCode,
                    Name = initInfo.StockName,
                    MarketCode = marketCode,
                    PinYinSpelling = PinYin.GetFirstPinyin(initInfo.StockName),
                };
            }
            // Runs before precision is read, so a snapshot without MarketInfo first gets one from
            // quoteDataSource. Precision falls back to 2 only when that lookup also returns none.
            AssignMarketInfo(quote);

            ISimpleQuote simpleQuote = c.GetSimpleQuoteInfo();
            if (simpleQuote != null)
            {
                // Number of decimals used when formatting the derived average price further down.
                var precision = quote.MarketInfo == null ? 2 : quote.MarketInfo.PricePrecision;
                // The feed timestamp is converted to an int. A value that does not fit Int32 makes
                // Convert.ToInt32 throw.
                int tsNew = Convert.ToInt32(simpleQuote.Timestamp);
                // The market date is rewritten only when it differs, and an attached MarketInfo is
                // kept on the same date.
                if (quote.MarketDate != simpleQuote.MarketDate)
                {
                    quote.MarketDate = simpleQuote.MarketDate;
                    if (quote.MarketInfo != null) quote.MarketInfo.MarketDate = simpleQuote.MarketDate;
                }
                quote.TimeStamp = tsNew;
                // MarketDate is left-padded to 8 digits and TimeStamp to 9, which gives the 17
                // characters of yyyyMMddHHmmssfff. For example, a TimeStamp of 93000500 becomes
                // 093000500, that is 09:30:00.500. If either part has the wrong length or an
                // invalid value, TryParseExact fails and DataTime keeps its previous value.
                string[] validFormats = new string[] { "yyyyMMddHHmmssfff" };
                DateTime newt;
                if (DateTime.TryParseExact(quote.MarketDate.ToString().PadLeft(8, '0') + quote.TimeStamp.ToString().PadLeft(9, '0'), validFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out newt))
                    quote.DataTime = newt;
                // From here on, plain prices, limits and lot size are overwritten unconditionally,
                // so zeros from the feed replace earlier values on a reused snapshot.
                quote.TradeMinutes = simpleQuote.CurrentMinute;
                quote.DownPrice = simpleQuote.DownPrice;
                quote.SharesPerHand = simpleQuote.Hand;
                quote.HighPrice = simpleQuote.HighPrice;
                quote.LastPrice = simpleQuote.LastPrice;
                quote.LowPrice = simpleQuote.LowPrice;
                quote.OpenPrice = simpleQuote.OpenPrice;
                // PreClose is refreshed on every call, unlike BuildMarketSnapshot where it is the
                // only price.
                quote.PreClose = simpleQuote.PrevPrice;
                quote.UpPrice = simpleQuote.UpPrice;
                quote.NationDebetRatio = simpleQuote.NationDebetRatio;
                // Settlement, previous settlement and position are copied here.
                // BuildStockQuoteSnapshot and BuildFullQuoteSnapshot do not copy them.
                quote.SettlementPrice = simpleQuote.JieSuanPrice;
                quote.PreSettlementPrice = simpleQuote.PreJieSuanPrice;
                quote.Position = simpleQuote.Position;
                // Previous settlement is the base when it is set, and a zero previous settlement
                // falls back to previous close. For example, PreSettlementPrice 0 and PrevPrice
                // 12.30 give a base of 12.30.
                quote.ChangeBasePrice = decimal.Zero == quote.PreSettlementPrice ? simpleQuote.PrevPrice : quote.PreSettlementPrice;
                // Stored before the status switch because the refinement below reads it from the
                // snapshot.
                quote.Tradingphasecode = simpleQuote.Tradingphasecode;
                // Only StockStatus 0, 1 and 3 map to a TradeStatus. Any other value keeps the
                // status the snapshot already had, which on a new snapshot is the enum default.
                switch (simpleQuote.StockStatus)
                {
                    case 0:
                        quote.TradeStatus = TradeStatus.Trade;
                        break;
                    case 1:
                        quote.TradeStatus = TradeStatus.Suspend;
                        break;
                    case 3:
                        quote.TradeStatus = TradeStatus.EndTrade;
                        break;
                    default:
                        break;
                }
                // A trading phase code can only refine a plain Trade status, so Suspend and
                // EndTrade are never replaced by it. The mapping also takes the snapshot's Mic
                // into account.
                if (quote.TradeStatus == TradeStatus.Trade && !string.IsNullOrEmpty(quote.Tradingphasecode))
                {
                    quote.TradeStatus = TradingphasecodeToStatus.ToTradeStatus(quote.Tradingphasecode, quote.Mic);
                }
                // A lot size of 0 from the feed becomes 100, so consumers never see a zero lot.
                if (quote.SharesPerHand == 0) quote.SharesPerHand = 100;
                // Change and ChangePct are recomputed only when there is a last price; otherwise
                // the values of the stored snapshot remain. The base is previous settlement if
                // non-zero, else previous close, matching ChangeBasePrice. For example, LastPrice
                // 10.50 against a base of 10.00 gives Change 0.50 and ChangePct 5.00, and the F2
                // round trip rounds the percentage to two decimals.
                if (simpleQuote.LastPrice != decimal.Zero)
                {
                    var chengbasePrice = simpleQuote.PreJieSuanPrice;
                    var prevPrice = simpleQuote.PrevPrice;
                    if (chengbasePrice != decimal.Zero)
                    {
                        quote.Change = simpleQuote.LastPrice - chengbasePrice;
                        quote.ChangePct = Convert.ToDecimal((quote.Change / chengbasePrice * 100).ToString("F2"));
                    }
                    else if (prevPrice != decimal.Zero)
                    {
                        quote.Change = simpleQuote.LastPrice - prevPrice;
                        quote.ChangePct = Convert.ToDecimal((quote.Change / prevPrice * 100).ToString("F2"));
                    }
                }
                // In this builder, amounts and volume are copied without lot conversion, so the
                // Original fields hold the same values as their counterparts.
                quote.TotalAmount = simpleQuote.Amount;
                quote.OriginalTotalAmount = simpleQuote.Amount;
                quote.TotalBalance = simpleQuote.Volume;
                quote.CurrentAmount = simpleQuote.CurrentAmount;
                quote.OriginalCurrentAmount = simpleQuote.CurrentAmount;
                // The feed's average price is used as it is when non-zero.
                quote.WAvgPrice = simpleQuote.AvgPrice;
                // When the feed gives no average, it is derived as TotalBalance divided by
                // TotalAmount and rounded through ToString to the market's precision. An amount of
                // 0 skips the derivation and keeps the zero average.
                if (quote.WAvgPrice == 0.0m && quote.TotalAmount != decimal.Zero)
                {
                    // Codes starting with SHF are divided by a further 10000. With precision 2, a
                    // balance of 123450 over an amount of 1000 gives 123.45, or 0.01 for an SHF
                    // code, since 0.012345 rounds to two places.
                    if (quote.MarketCode.StartsWith("SHF"))
                        quote.WAvgPrice = Convert.ToDecimal((quote.TotalBalance / quote.TotalAmount / 10000m).ToString("F" + precision.ToString()));
                    else
                        quote.WAvgPrice = Convert.ToDecimal((quote.TotalBalance / quote.TotalAmount).ToString("F" + precision.ToString()));
                }
            }

            // Depth is read even when the simple quote was missing. Without depth data, the
            // previous lists and top-of-book fields are kept.
            IBidOffer bidOffer = c.GetBidOffer();
            if (bidOffer != null)
            {
                // Repeated here because this block also runs when no simple quote was read, so the
                // default of 100 holds either way.
                if (quote.SharesPerHand == 0) quote.SharesPerHand = 100;

                // Both lists are rebuilt from scratch on every call.
                List<BidOfferInfo> bidOfferInfos = new List<BidOfferInfo>();
                List<BidOfferInfo> offerInfos = new List<BidOfferInfo>();
                LevelInfo bid;
                LevelInfo offer;
                // Levels null from the feed are skipped, so a list can be shorter than Levels, and
                // No keeps the feed's level index rather than the list position.
                for (int i = 0; i < bidOffer.Levels; i++)
                {
                    // Sizes go in unconverted. Amount and AmountShares both hold the raw feed
                    // volume in this builder.
                    bid = bidOffer.GetBidInfoInt64(i);
                    if (bid == null) continue;
                    bidOfferInfos.Add(new BidOfferInfo()
                    {
                        No = i,
                        Price = bid.Price,
                        Amount = bid.Volume,
                        AmountShares = bid.Volume,
                    });

                    // Level 0 also sets the best bid. If the feed has no level 0, the loop skips
                    // it and the previous BuyPrice and BuySize stay.
                    if (i == 0 && bid != null)
                    {
                        quote.BuyPrice = bid.Price;
                        quote.BuySize = bid.Volume;
                    }
                }

                // Offers are read in a separate pass with the same skipping rule, so the bid and
                // offer lists can differ in length.
                for (int i = 0; i < bidOffer.Levels; i++)
                {
                    offer = bidOffer.GetOfferInfoInt64(i);
                    if (offer == null) continue;
                    offerInfos.Add(new BidOfferInfo()
                    {
                        No = i,
                        Price = offer.Price,
                        Amount = offer.Volume,
                        AmountShares = offer.Volume,
                    });

                    // Level 0 on the offer side sets the best offer, under the same rule as the
                    // bid side.
                    if (i == 0 && offer != null)
                    {
                        quote.SellPrice = offer.Price;
                        quote.SellSize = offer.Volume;
                    }
                }

                // The lists are replaced, not merged, so the snapshot shows only the latest depth.
                quote.BidInfos = bidOfferInfos;
                quote.OfferInfos = offerInfos;
            }

            // With an updating mode set, the call is logged and the updated snapshot is compared
            // with the pre-update clone. When QuoteSnapshot.Compare reports them as equal, the
            // method logs the unchanged snapshot and returns null, so callers must handle a null
            // result. With mode 0 the snapshot is always returned.
            if (m != 0)
            {
                QuoteAdapterLogger.Logger.LogInfo(string.Format("{0} {1} {2}", quote.ProdCode, quote.MarketCode, (int)m), null);
                if (QuoteSnapshot.Compare(quote, quoteClone))
                {
                    QuoteAdapterLogger.Logger.LogInfo(string.Format("快照{0} {1}无变化。{2}", quote.ProdCode, quote.MarketCode, (int)m), null);
                    return null;
                }
            }

            // The same object now holds the updated fields, whether it came from the store or was
            // newly created.
            return quote;
        }

        /// <summary>
        /// Stock variant with the same lookup, clone and change check as BuildQuoteSnapshot. It
        /// uses previous close as the only change base and adds IOPV. It converts amounts and depth
        /// sizes to lots except where IsHKData matches, and wraps the update in a try block that
        /// logs the error and carries on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static QuoteSnapshot BuildStockQuoteSnapshot(this IStockInfo c, QUABERIX.QuoteAdapter.H5ApiImpl.Common.SnapUpdatingMode m = 0)
        {
            IStockInitInfo initInfo = c.GetInItInfo();
            string prodCode = initInfo.StockCode;
            string marketCode = MarketCatalog.MarketRegistry.GetInstrumentCode(initInfo.MarketType, initInfo.CodeType);
            // Same key and in-place update as in BuildQuoteSnapshot.
            QuoteSnapshot quote = quoteDataSource.GetQuoteSnapshot(marketCode, prodCode);
            QuoteSnapshot quoteClone = null;
            if (quote != null)
                quoteClone = QuoteSnapshot.Clone(quote);
            if (quote == null)
            {
                quote = new QuoteSnapshot
                {
                    ProdCode = prodCode,
                    Name = initInfo.StockName,
                    MarketCode = marketCode,
                    PinYinSpelling = PinYin.GetFirstPinyin(initInfo.StockName),
                };
            }
            // Attached before the try block, so a failure further down still leaves MarketInfo on
            // the snapshot.
            AssignMarketInfo(quote);

            ISimpleQuote simpleQuote = c.GetSimpleQuoteInfo();
            // An exception anywhere in the update is logged with the code, PrevPrice and Amount.
            // The method then still runs the change check and can return a snapshot that is only
            // partly updated.
            try
            {
                if (simpleQuote != null)
                {
                    // Precision for the average price is derived the same way as in
                    // BuildQuoteSnapshot.
                    var precision = quote.MarketInfo == null ? 2 : quote.MarketInfo.PricePrecision;
                    int tsNew = Convert.ToInt32(simpleQuote.Timestamp);
                    if (quote.MarketDate != simpleQuote.MarketDate)
                    {
                        quote.MarketDate = simpleQuote.MarketDate;
                        if (quote.MarketInfo != null) quote.MarketInfo.MarketDate = simpleQuote.MarketDate;
                    }
                    quote.TimeStamp = tsNew;
                    string[] validFormats = new string[] { "yyyyMMddHHmmssfff" };
                    DateTime newt;
                    // Same 17-character date and time parse as in BuildQuoteSnapshot. A failed
                    // parse keeps the old DataTime.
                    if (DateTime.TryParseExact(quote.MarketDate.ToString().PadLeft(8, '0') + quote.TimeStamp.ToString().PadLeft(9, '0'), validFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out newt))
                        quote.DataTime = newt;
                    quote.TradeMinutes = simpleQuote.CurrentMinute;
                    quote.DownPrice = simpleQuote.DownPrice;
                    // The lot size is read before the amount conversions below, which divide by
                    // it.
                    quote.SharesPerHand = simpleQuote.Hand;
                    quote.HighPrice = simpleQuote.HighPrice;
                    quote.LastPrice = simpleQuote.LastPrice;
                    quote.LowPrice = simpleQuote.LowPrice;
                    quote.OpenPrice = simpleQuote.OpenPrice;
                    quote.PreClose = simpleQuote.PrevPrice;
                    quote.UpPrice = simpleQuote.UpPrice;
                    quote.NationDebetRatio = simpleQuote.NationDebetRatio;
                    // IOPV is copied only by this builder.
                    quote.IOPV = simpleQuote.IOPV;
                    // Unlike the general builder, the base is always previous close, and
                    // settlement fields are not read.
                    quote.ChangeBasePrice = quote.PreClose;
                    quote.Tradingphasecode = simpleQuote.Tradingphasecode;
                    // Same status mapping as in BuildQuoteSnapshot: 0, 1 and 3 are mapped, and
                    // other values keep the previous status.
                    switch (simpleQuote.StockStatus)
                    {
                        case 0:
                            quote.TradeStatus = TradeStatus.Trade;
                            break;
                        case 1:
                            quote.TradeStatus = TradeStatus.Suspend;
                            break;
                        case 3:
                            quote.TradeStatus = TradeStatus.EndTrade;
                            break;
                        default:
                            break;
                    }
                    if (quote.TradeStatus == TradeStatus.Trade && !string.IsNullOrEmpty(quote.Tradingphasecode))
                    {
                        quote.TradeStatus = TradingphasecodeToStatus.ToTradeStatus(quote.Tradingphasecode, quote.Mic);
                    }
                    // The default matters here, because SharesPerHand is the divisor for the
                    // amounts below and for the depth sizes.
                    if (quote.SharesPerHand == 0) quote.SharesPerHand = 100;
                    var prevPrice = simpleQuote.PrevPrice;
                    // Both the last price and previous close must be non-zero; otherwise Change
                    // and ChangePct keep the stored snapshot's values.
                    if (simpleQuote.LastPrice != decimal.Zero && prevPrice != decimal.Zero)
                    {
                        quote.Change = simpleQuote.LastPrice - prevPrice;
                        quote.ChangePct = Convert.ToDecimal((quote.Change / prevPrice * 100).ToString("F2"));
                    }
                    var amount = simpleQuote.Amount;
                    // TotalAmount and CurrentAmount are expressed in lots by dividing by
                    // SharesPerHand, except where IsHKData matches the Mic, in which case the
                    // divisor is 1. The Original fields keep the raw counts. For example, an
                    // Amount of 12300 with a lot of 100 gives TotalAmount 123 and
                    // OriginalTotalAmount 12300.
                    quote.TotalAmount = amount / (MarketCodeConstant.IsHKData(quote.Mic) ? 1 : quote.SharesPerHand);
                    quote.OriginalTotalAmount = amount;
                    // Volume is copied raw here and may be scaled by 100 just below.
                    quote.TotalBalance = simpleQuote.Volume;
                    quote.CurrentAmount = simpleQuote.CurrentAmount / (MarketCodeConstant.IsHKData(quote.Mic) ? 1 : quote.SharesPerHand);
                    quote.OriginalCurrentAmount = simpleQuote.CurrentAmount;
                    // The test is on the lot-converted TotalAmount, but the divisor further down
                    // is the raw amount, so the average is per unit rather than per lot.
                    if (quote.TotalAmount != decimal.Zero)
                    {
                        // For CodeTypeFund and CodeTypeFxRate, TotalBalance itself is multiplied
                        // by 100 before the average is taken, so the stored TotalBalance also
                        // carries the factor.
                        if (initInfo.CodeType == CodeTypeFund || initInfo.CodeType == CodeTypeFxRate)
                        {
                            quote.TotalBalance = quote.TotalBalance * 100;
                        }
                        // CodeTypeStock instruments with a Mic starting with SSE and a product
                        // code starting with 51 get the same factor of 100.
                        if (initInfo.CodeType == CodeTypeStock && quote.Mic.StartsWith("SSE") && quote.ProdCode.StartsWith("51"))
                        {
                            quote.TotalBalance = quote.TotalBalance * 100;
                        }
                        // For example, with precision 3, a fund whose feed balance is 25 is scaled
                        // to 2500, and over a raw amount of 1000 that gives an average of 2.500.
                        quote.WAvgPrice = Convert.ToDecimal((quote.TotalBalance / amount).ToString("F" + precision.ToString()));
                    }
                }

                // In this builder depth is read inside the try block, so an exception in the
                // simple-quote part skips the depth update.
                IBidOffer bidOffer = c.GetBidOffer();
                if (bidOffer != null)
                {
                    List<BidOfferInfo> bidOfferInfos = new List<BidOfferInfo>();
                    List<BidOfferInfo> offerInfos = new List<BidOfferInfo>();
                    if (quote.SharesPerHand == 0) quote.SharesPerHand = 100;
                    // Depth divisor: 1 where IsHKData matches, otherwise the lot size. Amount,
                    // BuySize and SellSize hold lots, while AmountShares holds the raw volume. For
                    // example, a bid volume of 500 with a lot of 100 gives Amount 5 and
                    // AmountShares 500.
                    var d = MarketCodeConstant.IsHKData(quote.Mic) ? 1 : quote.SharesPerHand;
                    LevelInfo bid;
                    LevelInfo offer;
                    for (int i = 0; i < bidOffer.Levels; i++)
                    {
                        bid = bidOffer.GetBidInfoInt64(i);
                        // Null levels are skipped through this check instead of continue, but the
                        // effect is the same: the list can be shorter than Levels.
                        if (bid != null)
                        {
                            bidOfferInfos.Add(new BidOfferInfo()
                            {
                                No = i,
                                Price = bid.Price,
                                Amount = bid.Volume / d,
                                AmountShares = bid.Volume,
                            });
                        }

                        if (i == 0 && bid != null)
                        {
                            quote.BuyPrice = bid.Price;
                            quote.BuySize = bid.Volume / d;
                        }
                    }
                    // BidInfos is assigned before the offer loop runs, so if that loop throws, the
                    // snapshot keeps fresh bids alongside the previous offers.
                    quote.BidInfos = bidOfferInfos;

                    for (int i = 0; i < bidOffer.Levels; i++)
                    {
                        offer = bidOffer.GetOfferInfoInt64(i);
                        if (offer != null)
                        {
                            offerInfos.Add(new BidOfferInfo()
                            {
                                No = i,
                                Price = offer.Price,
                                Amount = offer.Volume / d,
                                AmountShares = offer.Volume,
                            });
                        }

                        if (i == 0 && offer != null)
                        {
                            quote.SellPrice = offer.Price;
                            quote.SellSize = offer.Volume / d;
                        }
                    }

                    // OfferInfos is replaced as a whole, as BidInfos was.
                    quote.OfferInfos = offerInfos;
                }
            }
            catch (Exception ex)
            {
                // The message names the product code together with the two raw inputs of the lot
                // and average arithmetic.
                QuoteAdapterLogger.Logger.LogException(ex, string.Format("{0}->simpleQuote.PrevPrice={1},simpleQuote.Amount={2}", prodCode, simpleQuote.PrevPrice, simpleQuote.Amount));
            }
            // Same change check as in BuildQuoteSnapshot. It runs after the catch, so even a
            // failed update returns null when Compare finds no difference from the clone.
            if (m != 0)
            {
                QuoteAdapterLogger.Logger.LogInfo(string.Format("{0} {1} {2}", quote.ProdCode, quote.MarketCode, (int)m), null);
                if (QuoteSnapshot.Compare(quote, quoteClone))
                {
                    QuoteAdapterLogger.Logger.LogInfo(string.Format("快照{0} {1}无变化。{2}", quote.ProdCode, quote.MarketCode, (int)m), null);
                    return null;
                }
            }
            return quote;
        }

        /// <summary>
        /// Auction variant without a clone or change check, so it always returns a snapshot. It
        /// takes previous settlement as the change base, adds the auction price and matched volume,
        /// and divides the derived average price by a further 10000.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static QuoteSnapshot BuildAuctionQuoteSnapshot(this IStockInfo c, QUABERIX.QuoteAdapter.H5ApiImpl.Common.SnapUpdatingMode m = 0)
        {
            IStockInitInfo initInfo = c.GetInItInfo();
            string prodCode = initInfo.StockCode;
            string marketCode = MarketCatalog.MarketRegistry.GetInstrumentCode(initInfo.MarketType, initInfo.CodeType);
            // The stored snapshot is updated in place as in the other builders, but no copy of its
            // earlier state is kept.
            QuoteSnapshot quote = quoteDataSource.GetQuoteSnapshot(marketCode, prodCode);
            if (quote == null)
            {
                quote = new QuoteSnapshot
                {
                    ProdCode = prodCode,
                    Name = initInfo.StockName,
                    MarketCode = marketCode,
                    PinYinSpelling = PinYin.GetFirstPinyin(initInfo.StockName),
                };
            }
            AssignMarketInfo(quote);

            ISimpleQuote simpleQuote = c.GetSimpleQuoteInfo();
            if (simpleQuote != null)
            {
                // Precision default of 2 applies when MarketInfo is missing, as elsewhere.
                var precision = quote.MarketInfo == null ? 2 : quote.MarketInfo.PricePrecision;
                int tsNew = Convert.ToInt32(simpleQuote.Timestamp);
                if (quote.MarketDate != simpleQuote.MarketDate)
                {
                    quote.MarketDate = simpleQuote.MarketDate;
                    if (quote.MarketInfo != null) quote.MarketInfo.MarketDate = simpleQuote.MarketDate;
                }
                quote.TimeStamp = tsNew;
                string[] validFormats = new string[] { "yyyyMMddHHmmssfff" };
                DateTime newt;
                if (DateTime.TryParseExact(quote.MarketDate.ToString().PadLeft(8, '0') + quote.TimeStamp.ToString().PadLeft(9, '0'), validFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out newt))
                    quote.DataTime = newt;
                quote.TradeMinutes = simpleQuote.CurrentMinute;
                quote.DownPrice = simpleQuote.DownPrice;
                quote.SharesPerHand = simpleQuote.Hand;
                quote.HighPrice = simpleQuote.HighPrice;
                quote.LastPrice = simpleQuote.LastPrice;
                quote.LowPrice = simpleQuote.LowPrice;
                quote.OpenPrice = simpleQuote.OpenPrice;
                quote.PreClose = simpleQuote.PrevPrice;
                quote.UpPrice = simpleQuote.UpPrice;
                quote.NationDebetRatio = simpleQuote.NationDebetRatio;
                quote.SettlementPrice = simpleQuote.JieSuanPrice;
                quote.PreSettlementPrice = simpleQuote.PreJieSuanPrice;
                quote.Position = simpleQuote.Position;
                // The base is previous settlement without the fallback to previous close that
                // BuildQuoteSnapshot uses, so with no settlement price the base is 0.
                quote.ChangeBasePrice = quote.PreSettlementPrice;
                // The auction price and matched volume are copied only by the two auction
                // builders.
                quote.AutionPrice = simpleQuote.AutionPrice;
                quote.MatchVolume = (int)simpleQuote.MatchVolume;
                quote.Tradingphasecode = simpleQuote.Tradingphasecode;
                switch (simpleQuote.StockStatus)
                {
                    case 0:
                        quote.TradeStatus = TradeStatus.Trade;
                        break;
                    case 1:
                        quote.TradeStatus = TradeStatus.Suspend;
                        break;
                    case 3:
                        quote.TradeStatus = TradeStatus.EndTrade;
                        break;
                    default:
                        break;
                }
                if (quote.TradeStatus == TradeStatus.Trade && !string.IsNullOrEmpty(quote.Tradingphasecode))
                {
                    quote.TradeStatus = TradingphasecodeToStatus.ToTradeStatus(quote.Tradingphasecode, quote.Mic);
                }
                if (quote.SharesPerHand == 0) quote.SharesPerHand = 100;
                // Change is measured only against previous settlement. When that or the last price
                // is zero, the stored values remain.
                var ps = simpleQuote.PreJieSuanPrice;
                if (simpleQuote.LastPrice != decimal.Zero && ps != decimal.Zero)
                {
                    quote.Change = simpleQuote.LastPrice - ps;
                    quote.ChangePct = Convert.ToDecimal((quote.Change / ps * 100).ToString("F2"));
                }
                // Amounts and volume are copied raw, with no lot conversion.
                quote.TotalAmount = simpleQuote.Amount;
                quote.OriginalTotalAmount = simpleQuote.Amount;
                quote.TotalBalance = simpleQuote.Volume;
                quote.CurrentAmount = simpleQuote.CurrentAmount;
                quote.OriginalCurrentAmount = simpleQuote.CurrentAmount;
                // Unlike BuildAuctionQuoteSnapshotLogged, the average here is always divided by a
                // further 10000. For example, with precision 2, a balance of 5000000 over an
                // amount of 100 gives 50000, and then 5.00.
                if (quote.TotalAmount != decimal.Zero)
                {
                    quote.WAvgPrice = Convert.ToDecimal((quote.TotalBalance / quote.TotalAmount / 10000m).ToString("F" + precision.ToString()));
                }
            }

            // Depth is copied as raw volumes, with null levels skipped and level 0 feeding the
            // top-of-book fields.
            IBidOffer bidOffer = c.GetBidOffer();
            if (bidOffer != null)
            {
                if (quote.SharesPerHand == 0) quote.SharesPerHand = 100;
                List<BidOfferInfo> bidOfferInfos = new List<BidOfferInfo>();
                List<BidOfferInfo> offerInfos = new List<BidOfferInfo>();
                LevelInfo bid;
                LevelInfo offer;
                for (int i = 0; i < bidOffer.Levels; i++)
                {
                    bid = bidOffer.GetBidInfoInt64(i);
                    if (bid == null) continue;
                    bidOfferInfos.Add(new BidOfferInfo()
                    {
                        No = i,
                        Price = bid.Price,
                        Amount = bid.Volume,
                        AmountShares = bid.Volume,
                    });

                    if (i == 0 && bid != null)
                    {
                        quote.BuyPrice = bid.Price;
                        quote.BuySize = bid.Volume;
                    }
                }

                for (int i = 0; i < bidOffer.Levels; i++)
                {
                    offer = bidOffer.GetOfferInfoInt64(i);
                    if (offer == null) continue;
                    offerInfos.Add(new BidOfferInfo()
                    {
                        No = i,
                        Price = offer.Price,
                        Amount = offer.Volume,
                        AmountShares = offer.Volume,
                    });

                    if (i == 0 && offer != null)
                    {
                        quote.SellPrice = offer.Price;
                        quote.SellSize = offer.Volume;
                    }
                }

                quote.BidInfos = bidOfferInfos;
                quote.OfferInfos = offerInfos;
            }
            return quote;
        }

        /// <summary>
        /// Same as BuildAuctionQuoteSnapshot, but it adds the pre-update clone and the change check
        /// of BuildQuoteSnapshot. Its average price is TotalBalance over TotalAmount with no extra
        /// division.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static QuoteSnapshot BuildAuctionQuoteSnapshotLogged(this IStockInfo c, QUABERIX.QuoteAdapter.H5ApiImpl.Common.SnapUpdatingMode m = 0)
        {
            IStockInitInfo initInfo = c.GetInItInfo();
            string prodCode = initInfo.StockCode;
            string marketCode = MarketCatalog.MarketRegistry.GetInstrumentCode(initInfo.MarketType, initInfo.CodeType);
            QuoteSnapshot quote = quoteDataSource.GetQuoteSnapshot(marketCode, prodCode);
            QuoteSnapshot quoteClone = null;
            // The clone is taken before any field changes, so the comparison at the end sees the
            // stored state.
            if (quote != null)
                quoteClone = QuoteSnapshot.Clone(quote);
            if (quote == null)
            {
                quote = new QuoteSnapshot
                {
                    ProdCode = prodCode,
                    Name = initInfo.StockName,
                    MarketCode = marketCode,
                    PinYinSpelling = PinYin.GetFirstPinyin(initInfo.StockName),
                };
            }
            AssignMarketInfo(quote);

            ISimpleQuote simpleQuote = c.GetSimpleQuoteInfo();
            if (simpleQuote != null)
            {
                var precision = quote.MarketInfo == null ? 2 : quote.MarketInfo.PricePrecision;
                int tsNew = Convert.ToInt32(simpleQuote.Timestamp);
                if (quote.MarketDate != simpleQuote.MarketDate)
                {
                    quote.MarketDate = simpleQuote.MarketDate;
                    if (quote.MarketInfo != null) quote.MarketInfo.MarketDate = simpleQuote.MarketDate;
                }
                quote.TimeStamp = tsNew;
                string[] validFormats = new string[] { "yyyyMMddHHmmssfff" };
                DateTime newt;
                if (DateTime.TryParseExact(quote.MarketDate.ToString().PadLeft(8, '0') + quote.TimeStamp.ToString().PadLeft(9, '0'), validFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out newt))
                    quote.DataTime = newt;
                quote.TradeMinutes = simpleQuote.CurrentMinute;
                quote.DownPrice = simpleQuote.DownPrice;
                quote.SharesPerHand = simpleQuote.Hand;
                quote.HighPrice = simpleQuote.HighPrice;
                quote.LastPrice = simpleQuote.LastPrice;
                quote.LowPrice = simpleQuote.LowPrice;
                quote.OpenPrice = simpleQuote.OpenPrice;
                quote.PreClose = simpleQuote.PrevPrice;
                quote.UpPrice = simpleQuote.UpPrice;
                quote.NationDebetRatio = simpleQuote.NationDebetRatio;
                quote.SettlementPrice = simpleQuote.JieSuanPrice;
                quote.PreSettlementPrice = simpleQuote.PreJieSuanPrice;
                quote.Position = simpleQuote.Position;
                // As in the other auction builder, the base is previous settlement with no
                // fallback.
                quote.ChangeBasePrice = quote.PreSettlementPrice;
                quote.AutionPrice = simpleQuote.AutionPrice;
                quote.MatchVolume = (int)simpleQuote.MatchVolume;
                quote.Tradingphasecode = simpleQuote.Tradingphasecode;
                switch (simpleQuote.StockStatus)
                {
                    case 0:
                        quote.TradeStatus = TradeStatus.Trade;
                        break;
                    case 1:
                        quote.TradeStatus = TradeStatus.Suspend;
                        break;
                    case 3:
                        quote.TradeStatus = TradeStatus.EndTrade;
                        break;
                    default:
                        break;
                }
                if (quote.TradeStatus == TradeStatus.Trade && !string.IsNullOrEmpty(quote.Tradingphasecode))
                {
                    quote.TradeStatus = TradingphasecodeToStatus.ToTradeStatus(quote.Tradingphasecode, quote.Mic);
                }
                if (quote.SharesPerHand == 0) quote.SharesPerHand = 100;
                var ps = simpleQuote.PreJieSuanPrice;
                // Previous settlement must be non-zero for Change to be recomputed.
                if (simpleQuote.LastPrice != decimal.Zero && ps != decimal.Zero)
                {
                    quote.Change = simpleQuote.LastPrice - simpleQuote.PreJieSuanPrice;
                    quote.ChangePct = Convert.ToDecimal((quote.Change / ps * 100).ToString("F2"));
                }
                quote.TotalAmount = simpleQuote.Amount;
                quote.OriginalTotalAmount = simpleQuote.Amount;
                quote.TotalBalance = simpleQuote.Volume;
                quote.CurrentAmount = simpleQuote.CurrentAmount;
                quote.OriginalCurrentAmount = simpleQuote.CurrentAmount;
                // No 10000 divisor here. For example, with precision 2, a balance of 5000 over an
                // amount of 100 gives 50.00.
                if (quote.TotalAmount != decimal.Zero)
                {
                    quote.WAvgPrice = Convert.ToDecimal((quote.TotalBalance / quote.TotalAmount).ToString("F" + precision.ToString()));
                }
            }

            // Depth handling matches BuildAuctionQuoteSnapshot, with raw volumes.
            IBidOffer bidOffer = c.GetBidOffer();
            if (bidOffer != null)
            {
                if (quote.SharesPerHand == 0) quote.SharesPerHand = 100;
                List<BidOfferInfo> bidOfferInfos = new List<BidOfferInfo>();
                List<BidOfferInfo> offerInfos = new List<BidOfferInfo>();
                LevelInfo bid;
                LevelInfo offer;
                for (int i = 0; i < bidOffer.Levels; i++)
                {
                    bid = bidOffer.GetBidInfoInt64(i);
                    if (bid == null) continue;
                    bidOfferInfos.Add(new BidOfferInfo()
                    {
                        No = i,
                        Price = bid.Price,
                        Amount = bid.Volume,
                        AmountShares = bid.Volume,
                    });

                    if (i == 0 && bid != null)
                    {
                        quote.BuyPrice = bid.Price;
                        quote.BuySize = bid.Volume;
                    }
                }

                for (int i = 0; i < bidOffer.Levels; i++)
                {
                    offer = bidOffer.GetOfferInfoInt64(i);
                    if (offer == null) continue;
                    offerInfos.Add(new BidOfferInfo()
                    {
                        No = i,
                        Price = offer.Price,
                        Amount = offer.Volume,
                        AmountShares = offer.Volume,
                    });

                    if (i == 0 && offer != null)
                    {
                        quote.SellPrice = offer.Price;
                        quote.SellSize = offer.Volume;
                    }
                }

                quote.BidInfos = bidOfferInfos;
                quote.OfferInfos = offerInfos;
            }
            // Same logging and null return on an unchanged snapshot as in BuildQuoteSnapshot.
            if (m != 0)
            {
                QuoteAdapterLogger.Logger.LogInfo(string.Format("{0} {1} {2}", quote.ProdCode, quote.MarketCode, (int)m), null);
                if (QuoteSnapshot.Compare(quote, quoteClone))
                {
                    QuoteAdapterLogger.Logger.LogInfo(string.Format("快照{0} {1}无变化。{2}", quote.ProdCode, quote.MarketCode, (int)m), null);
                    return null;
                }
            }
            return quote;
        }

        /// <summary>
        /// Full snapshot that also carries NEEQ investor, market-maker and agreement quotes. m
        /// selects the source for all four reads alike: true calls the live getters and false the
        /// cache getters. No clone or change check is done, and the stored snapshot is updated and
        /// returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static QuoteSnapshot BuildFullQuoteSnapshot(this IStockInfo c, bool m)
        {
            IStockInitInfo initInfo = c.GetInItInfo();
            string prodCode = initInfo.StockCode;
            string marketCode = MarketCatalog.MarketRegistry.GetInstrumentCode(initInfo.MarketType, initInfo.CodeType);
            QuoteSnapshot quote = quoteDataSource.GetQuoteSnapshot(marketCode, prodCode);
            if (quote == null)
            {
                quote = new QuoteSnapshot
                {
                    ProdCode = prodCode,
                    Name = initInfo.StockName,
                    MarketCode = marketCode,
                    PinYinSpelling = PinYin.GetFirstPinyin(initInfo.StockName),
                };
            }
            // Attached before any data is read, as in the other builders.
            AssignMarketInfo(quote);

            // The choice between live and cached data is made separately for each data set, but
            // always by the same flag.
            ISimpleQuote simpleQuote;
            if (m)
            {
                simpleQuote = c.GetSimpleQuoteInfo();
            }
            else
            {
                simpleQuote = c.GetSimpleQuoteInfoCache();
            }

            if (simpleQuote != null)
            {
                var precision = quote.MarketInfo == null ? 2 : quote.MarketInfo.PricePrecision;
                int tsNew = Convert.ToInt32(simpleQuote.Timestamp);
                if (quote.MarketDate != simpleQuote.MarketDate)
                {
                    quote.MarketDate = simpleQuote.MarketDate;
                    if (quote.MarketInfo != null) quote.MarketInfo.MarketDate = simpleQuote.MarketDate;
                }
                quote.TimeStamp = tsNew;
                string[] validFormats = new string[] { "yyyyMMddHHmmssfff" };
                DateTime newt;
                if (DateTime.TryParseExact(quote.MarketDate.ToString().PadLeft(8, '0') + quote.TimeStamp.ToString().PadLeft(9, '0'), validFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out newt))
                    quote.DataTime = newt;
                quote.TradeMinutes = simpleQuote.CurrentMinute;
                quote.DownPrice = simpleQuote.DownPrice;
                quote.SharesPerHand = simpleQuote.Hand;
                quote.HighPrice = simpleQuote.HighPrice;
                quote.LastPrice = simpleQuote.LastPrice;
                quote.LowPrice = simpleQuote.LowPrice;
                quote.OpenPrice = simpleQuote.OpenPrice;
                quote.PreClose = simpleQuote.PrevPrice;
                // The base is previous close, and this builder copies neither settlement, position
                // nor the bond ratio field.
                quote.ChangeBasePrice = quote.PreClose;
                quote.UpPrice = simpleQuote.UpPrice;
                quote.Tradingphasecode = simpleQuote.Tradingphasecode;
                switch (simpleQuote.StockStatus)
                {
                    case 0:
                        quote.TradeStatus = TradeStatus.Trade;
                        break;
                    case 1:
                        quote.TradeStatus = TradeStatus.Suspend;
                        break;
                    case 3:
                        quote.TradeStatus = TradeStatus.EndTrade;
                        break;
                    default:
                        break;
                }
                if (quote.TradeStatus == TradeStatus.Trade && !string.IsNullOrEmpty(quote.Tradingphasecode))
                {
                    quote.TradeStatus = TradingphasecodeToStatus.ToTradeStatus(quote.Tradingphasecode, quote.Mic);
                }
                if (quote.SharesPerHand == 0) quote.SharesPerHand = 100;
                // Change needs a non-zero last price and previous close; otherwise the stored
                // values remain.
                var g = simpleQuote.PrevPrice;
                if (simpleQuote.LastPrice != decimal.Zero && g != decimal.Zero)
                {
                    quote.Change = simpleQuote.LastPrice - g;
                    quote.ChangePct = Convert.ToDecimal((quote.Change / g * 100).ToString("F2"));
                }
                // Amounts are copied raw. The lot division in this builder applies only to depth
                // Amount further down.
                quote.TotalAmount = simpleQuote.Amount;
                quote.OriginalTotalAmount = simpleQuote.Amount;
                quote.TotalBalance = simpleQuote.Volume;
                quote.CurrentAmount = simpleQuote.CurrentAmount;
                quote.OriginalCurrentAmount = simpleQuote.CurrentAmount;
                // The average is TotalBalance over TotalAmount at the market's precision, with no
                // extra scaling.
                if (quote.TotalAmount != decimal.Zero)
                {
                    quote.WAvgPrice = Convert.ToDecimal((quote.TotalBalance / quote.TotalAmount).ToString("F" + precision.ToString()));
                }
            }

            // After this method each of the three NEEQ properties holds an object: missing data
            // yields an empty quote object rather than null, so consumers can read them without
            // null checks.
            INEEQZSOrderLevelQuote stockInitInfoOrderLevel1;
            if (m)
            {
                stockInitInfoOrderLevel1 = c.GetNEEQZSOrderLevelQuote();
            }
            else
            {
                stockInitInfoOrderLevel1 = c.GetNEEQZSOrderLevelQuoteCache();
            }

            if (stockInitInfoOrderLevel1 != null)
            {
                // The level-quote part reads bids and offers in pairs, one of each per level, so
                // both lists end up with Levels entries in level order.
                var a = stockInitInfoOrderLevel1.GetNEEQZSLevelQuoteInfo();
                if (a != null)
                {
                    NEEQInvestorQuote neeqInvestorQuote = new NEEQInvestorQuote();
                    // The feed timestamp is narrowed to int for the model.
                    neeqInvestorQuote.Timestamp = (int)a.Timestamp;
                    neeqInvestorQuote.Times = a.Times;
                    neeqInvestorQuote.Second = a.Second;
                    neeqInvestorQuote.Levels = a.Levels;
                    List<NEEQInvestor> bids = new List<NEEQInvestor>();
                    List<NEEQInvestor> offers = new List<NEEQInvestor>();
                    NEEQInvestor neeqInvestor;
                    for (int i = 0; i < neeqInvestorQuote.Levels; i++)
                    {
                        var bl = a.GetBidLevelInfo(i);
                        neeqInvestor = new NEEQInvestor
                        {
                            Price = bl.Price,
                            Size = (long)bl.Size,
                        };
                        bids.Add(neeqInvestor);

                        var ol = a.GetOfferLevelInfo(i);
                        var neeqInvestorO = new NEEQInvestor
                        {
                            Price = ol.Price,
                            Size = (long)ol.Size,
                        };
                        offers.Add(neeqInvestorO);
                    }

                    neeqInvestorQuote.Bids = bids;
                    neeqInvestorQuote.Offers = offers;
                    quote.NEEQInvestorQuote = neeqInvestorQuote;
                }
                else
                {
                    quote.NEEQInvestorQuote = new NEEQInvestorQuote();
                }
            }
            else
            {
                quote.NEEQInvestorQuote = new NEEQInvestorQuote();
            }

            if (stockInitInfoOrderLevel1 != null)
            {
                // The market-maker part comes from the same order-level object as the investor
                // levels. It is rebuilt completely on every call.
                var b = stockInitInfoOrderLevel1.GetNEEQZSOrderQuoteInfo();
                if (b != null)
                {
                    NEEQMarketMakerQuote neeqMarketMakerQuote = new NEEQMarketMakerQuote();
                    neeqMarketMakerQuote.Timestamp = (int)b.Timestamp;
                    neeqMarketMakerQuote.Times = b.Times;
                    neeqMarketMakerQuote.Second = b.Second;
                    // Bid and offer orders are counted separately, so the two lists can differ in
                    // length, and each order keeps its own timestamp.
                    neeqMarketMakerQuote.BidCount = b.BidOrderCount;
                    neeqMarketMakerQuote.OfferCount = b.OfferOrderCount;
                    List<NEEQMarketMaker> makerBids = new List<NEEQMarketMaker>();
                    List<NEEQMarketMaker> makerOffers = new List<NEEQMarketMaker>();
                    for (int j = 0; j < neeqMarketMakerQuote.BidCount; j++)
                    {
                        var bl = b.GetBidOrderInfo(j);
                        var neeqInvestor = new NEEQMarketMaker
                        {
                            Timestamp = (int)bl.Timestamp,
                            Price = bl.Price,
                            Size = (long)bl.Size,
                        };
                        makerBids.Add(neeqInvestor);
                    }

                    for (int k = 0; k < neeqMarketMakerQuote.OfferCount; k++)
                    {
                        var ol = b.GetOfferOrderInfo(k);
                        var neeqInvestor = new NEEQMarketMaker
                        {
                            Timestamp = (int)ol.Timestamp,
                            Price = ol.Price,
                            Size = (long)ol.Size,
                        };
                        makerOffers.Add(neeqInvestor);
                    }

                    neeqMarketMakerQuote.Bids = makerBids;
                    neeqMarketMakerQuote.Offers = makerOffers;
                    quote.NEEQMarketMakerQuote = neeqMarketMakerQuote;
                }
                else
                {
                    quote.NEEQMarketMakerQuote = new NEEQMarketMakerQuote();
                }
            }
            else
            {
                quote.NEEQMarketMakerQuote = new NEEQMarketMakerQuote();
            }

            INEEQXYOrderQuote stockInitInfoNeeqxy;
            if (m)
            {
                stockInitInfoNeeqxy = c.GetNEEQXYOrderQuote();
            }
            else
            {
                stockInitInfoNeeqxy = c.GetNEEQXYOrderQuoteCache();
            }

            // One NEEQAgreement is built per order up to OrderCount. Numeric fields are narrowed
            // to int or long as the model expects, and JYDY and Reserved are copied as they are.
            if (stockInitInfoNeeqxy != null)
            {
                NEEQAgreementQuote neeqAgreementQuote = new NEEQAgreementQuote();
                neeqAgreementQuote.Timestamp = (int)stockInitInfoNeeqxy.Timestamp;
                neeqAgreementQuote.AnsType = stockInitInfoNeeqxy.AnsType;
                neeqAgreementQuote.AgreementCount = stockInitInfoNeeqxy.OrderCount;
                List<NEEQAgreement> agreements = new List<NEEQAgreement>();
                for (int l = 0; l < neeqAgreementQuote.AgreementCount; l++)
                {
                    var p = stockInitInfoNeeqxy.GetXYOrderInfo(l);
                    var neeqAgreement = new NEEQAgreement
                    {
                        DealNO = (int)p.DealNO,
                        Status = (int)p.Status,
                        OrderPrice = p.OrderPrice,
                        OrderVolume = (long)p.OrderVolume,
                        OrderTime = (int)p.OrderTime,
                        SellSide = (int)p.SellSide,
                        JYDY = p.JYDY,
                        Reserved = p.Reserved,
                    };
                    agreements.Add(neeqAgreement);
                }

                neeqAgreementQuote.NEEQAgreements = agreements;
                quote.NEEQAgreementQuote = neeqAgreementQuote;
            }
            else
            {
                quote.NEEQAgreementQuote = new NEEQAgreementQuote();
            }

            // Here Amount is the volume divided by SharesPerHand for every market, while BuySize
            // and SellSize keep the raw volume. The top-of-book size and the level-0 Amount
            // therefore differ by the lot factor. For example, a volume of 300 with a lot of 100
            // gives Amount 3 and BuySize 300.
            IBidOffer bidOffer;
            if (m)
            {
                bidOffer = c.GetBidOffer();
            }
            else
            {
                bidOffer = c.GetBidOfferCache();
            }

            if (bidOffer != null)
            {
                // The default of 100 keeps the Amount divisions in both loops from dividing by
                // zero when the feed reports no lot size.
                if (quote.SharesPerHand == 0) quote.SharesPerHand = 100;
                List<BidOfferInfo> bidOfferInfos = new List<BidOfferInfo>();
                List<BidOfferInfo> offerInfos = new List<BidOfferInfo>();
                LevelInfo q;
                LevelInfo levelInfo2;
                for (int i = 0; i < bidOffer.Levels; i++)
                {
                    q = bidOffer.GetBidInfoInt64(i);
                    if (q == null) continue;
                    bidOfferInfos.Add(new BidOfferInfo()
                    {
                        No = i,
                        Price = q.Price,
                        Amount = q.Volume / quote.SharesPerHand,
                        AmountShares = q.Volume,
                    });

                    if (i == 0 && q != null)
                    {
                        quote.BuyPrice = q.Price;
                        quote.BuySize = q.Volume;
                    }
                }

                for (int i = 0; i < bidOffer.Levels; i++)
                {
                    levelInfo2 = bidOffer.GetOfferInfoInt64(i);
                    if (levelInfo2 == null) continue;
                    offerInfos.Add(new BidOfferInfo()
                    {
                        No = i,
                        Price = levelInfo2.Price,
                        Amount = levelInfo2.Volume / quote.SharesPerHand,
                        AmountShares = levelInfo2.Volume,
                    });

                    if (i == 0 && levelInfo2 != null)
                    {
                        quote.SellPrice = levelInfo2.Price;
                        quote.SellSize = levelInfo2.Volume;
                    }
                }

                quote.BidInfos = bidOfferInfos;
                quote.OfferInfos = offerInfos;
            }
            return quote;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AssignMarketInfo(QuoteSnapshot c)
        {
            // MarketInfo is filled only once: a null snapshot, or one that already has MarketInfo,
            // is left alone. This makes the call cheap to repeat on every update.
            if (c != null && c.MarketInfo == null)
            {
                // The part of MarketCode after the first dot is the second argument to
                // GetMarketTypes, and a code without a dot passes an empty string instead. The
                // first argument is always the snapshot's Mic.
                var idx = c.MarketCode.IndexOf('.');
                if (idx == -1)
                {
                    c.MarketInfo = quoteDataSource.GetMarketTypes(c.Mic, "");
                }
                else
                {
                    // Equivalent to taking everything after the dot. For example, for AAA.BB the
                    // dot is at index 3 and the length is 6, so the substring starts at 4 with
                    // length 2 and gives BB.
                    var para = c.MarketCode.Substring(idx + 1, c.MarketCode.Length - idx - 1);
                    c.MarketInfo = quoteDataSource.GetMarketTypes(c.Mic, para);
                }
            }
        }

        /// <summary>
        /// Real-time update of a snapshot. Under syncRoot it fetches or creates the stored snapshot
        /// and overwrites prices, depth, status, change and time from the real-time feed. Unlike
        /// the other builders it neither calls AssignMarketInfo nor sets Name or PinYinSpelling,
        /// and it parses the time without the market date.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static QuoteSnapshot BuildRealTimeSnapshot(this IStockRealTimeInfo c)
        {
            string prodCode = c.StockCode;
            string marketCode = MarketCatalog.MarketRegistry.GetInstrumentCode(c.MarketType, c.CodeType);
            // The whole lookup and update happen inside the lock, so two real-time updates cannot
            // interleave their writes. Builders that do not take the lock can still write to the
            // same snapshot at the same time.
            lock (syncRoot)
            {
                QuoteSnapshot quote = quoteDataSource.GetQuoteSnapshot(marketCode, prodCode);
                if (quote == null)
                {
                    quote = new QuoteSnapshot
                    {
                        ProdCode = prodCode,
                        MarketCode = marketCode,
                    };
                }

                // The simple quote is read and used straight away, with no null test before its
                // fields are copied.
                ISimpleQuote simpleQuote = c.GetSimpleQuoteInfo();
                quote.TradeMinutes = simpleQuote.CurrentMinute;
                quote.DownPrice = simpleQuote.DownPrice;
                quote.SharesPerHand = simpleQuote.Hand;
                quote.HighPrice = simpleQuote.HighPrice;
                quote.LastPrice = simpleQuote.LastPrice;
                quote.LowPrice = simpleQuote.LowPrice;
                quote.OpenPrice = simpleQuote.OpenPrice;
                quote.PreClose = simpleQuote.PrevPrice;
                quote.UpPrice = simpleQuote.UpPrice;
                // Futures and options copy settlement price, previous settlement and position, and
                // use previous settlement as the change base. All other markets use previous
                // close.
                if (MarketCodeConstant.IsFutureOrOptionData(quote.Mic))
                {
                    quote.SettlementPrice = simpleQuote.JieSuanPrice;
                    quote.PreSettlementPrice = simpleQuote.PreJieSuanPrice;
                    quote.Position = simpleQuote.Position;
                    quote.ChangeBasePrice = quote.PreSettlementPrice;
                }
                else
                {
                    quote.ChangeBasePrice = quote.PreClose;
                }
                // Applied before the divisor is chosen, so a stock-type divisor is never zero.
                if (quote.SharesPerHand == 0) quote.SharesPerHand = 100;
                // Volume divisor: 1 for futures and options, otherwise the lot size. For example,
                // a level volume of 2000 with a lot of 100 gives Amount 20 and AmountShares 2000.
                int u = 1;
                if (!MarketCodeConstant.IsFutureOrOptionData(quote.Mic))
                {
                    u = quote.SharesPerHand;
                }
                // The lists are created even when there is no depth, so BidInfos and OfferInfos
                // become empty rather than keeping old levels. No is not set on these levels, and
                // BuyPrice, BuySize, SellPrice and SellSize are not touched.
                List<BidOfferInfo> bidOfferInfos = new List<BidOfferInfo>();
                List<BidOfferInfo> offerInfos = new List<BidOfferInfo>();
                IBidOffer bidOffer = c.GetBidOffer();
                if (bidOffer != null)
                {
                    LevelInfo bidLevelInfo;
                    LevelInfo offerLevelInfo;
                    for (int i = 0; i < bidOffer.Levels; i++)
                    {
                        bidLevelInfo = bidOffer.GetBidInfoInt64(i);
                        if (bidLevelInfo == null) continue;
                        bidOfferInfos.Add(new BidOfferInfo()
                        {
                            Price = bidLevelInfo.Price,
                            Amount = bidLevelInfo.Volume / u,
                            AmountShares = bidLevelInfo.Volume,
                        });
                    }

                    for (int i = 0; i < bidOffer.Levels; i++)
                    {
                        offerLevelInfo = bidOffer.GetOfferInfoInt64(i);
                        if (offerLevelInfo == null) continue;
                        offerInfos.Add(new BidOfferInfo()
                        {
                            Price = offerLevelInfo.Price,
                            Amount = offerLevelInfo.Volume / u,
                            AmountShares = offerLevelInfo.Volume,
                        });
                    }
                }

                quote.BidInfos = bidOfferInfos;
                quote.OfferInfos = offerInfos;
                // The status is mapped after the depth in this builder, but with the same rules:
                // 0, 1 and 3 map, other values keep the previous status, and a phase code can
                // refine Trade.
                quote.Tradingphasecode = simpleQuote.Tradingphasecode;
                switch (simpleQuote.StockStatus)
                {
                    case 0:
                        quote.TradeStatus = TradeStatus.Trade;
                        break;
                    case 1:
                        quote.TradeStatus = TradeStatus.Suspend;
                        break;
                    case 3:
                        quote.TradeStatus = TradeStatus.EndTrade;
                        break;
                    default:
                        break;
                }
                if (quote.TradeStatus == TradeStatus.Trade && !string.IsNullOrEmpty(quote.Tradingphasecode))
                {
                    quote.TradeStatus = TradingphasecodeToStatus.ToTradeStatus(quote.Tradingphasecode, quote.Mic);
                }
                // CurrentAmount is updated only together with the change figures. With no last
                // price or no base, the stored current amount stays, along with the old Change and
                // ChangePct.
                if (simpleQuote.LastPrice != decimal.Zero && quote.ChangeBasePrice != decimal.Zero)
                {
                    quote.Change = simpleQuote.LastPrice - quote.ChangeBasePrice;
                    quote.ChangePct = Convert.ToDecimal((quote.Change / quote.ChangeBasePrice * 100).ToString("F2"));
                    // Divided by the same divisor as the depth, so futures and options keep raw
                    // counts.
                    quote.CurrentAmount = simpleQuote.CurrentAmount / u;
                    quote.OriginalCurrentAmount = simpleQuote.CurrentAmount;
                }
                // MarketDate is taken on every call, without the inequality test the other
                // builders use, and MarketInfo's date is not synchronised here.
                quote.MarketDate = simpleQuote.MarketDate;
                quote.TimeStamp = Convert.ToInt32(simpleQuote.Timestamp);

                // Only the 9-digit time is parsed, so TryParseExact takes the date part from the
                // current day on the machine, not from MarketDate. For example, a TimeStamp of
                // 143005120 gives 14:30:05.120 on the current day.
                string[] validFormats = new string[] { "HHmmssfff" };
                DateTime datetime;
                if (DateTime.TryParseExact(quote.TimeStamp.ToString().PadLeft(9, '0'), validFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out datetime))
                    quote.DataTime = datetime;

                return quote;
            }
        }

        /// <summary>
        /// Copies each getter into a new snapshot and stamps the caller's market code. Values
        /// arrive exactly as the getters return them, with no conversion or check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BankHQCBTProductStaticsSnapshot ToBankProductStaticsSnapshot(this CUhqIHQCBTProductStatics c, string marketCode)
        {
            // Both ProdCode and MarketCode come from the arguments, unlike the quote builders that
            // derive the market code from the feed.
            return new BankHQCBTProductStaticsSnapshot()
            {
                TransTime = c.GetTransTime(),
                ProdCode = c.GetSecurityID(),
                MarketCode = marketCode,
                Symbol = c.GetSymbol(),
                PreClosPrc = c.GetPreClosPrc(),
                PreAvgPrc = c.GetPreAvgPrc(),
                OpenPrice = c.GetOpenPrice(),
                LastPrice = c.GetLastPrice(),
                HighPrice = c.GetHighPrice(),
                LowPrice = c.GetLowPrice(),
                ClosePrice = c.GetClosePrice(),
                AvgPrice = c.GetAvgPrice(),
                Balance = c.GetBalance(),
                Dif = c.GetDif(),
                PreYld = c.GetPreYld(),
                AvgPrcYld = c.GetAvgPrcYld(),
                OpenYld = c.GetOpenYld(),
                LastYld = c.GetLastYld(),
                HighestYld = c.GetHighestYld(),
                LowestYld = c.GetLowestYld(),
                CloseYld = c.GetCloseYld(),
                PreAvgYld = c.GetPreAvgYld(),
            };
        }

        /// <summary>
        /// Same direct mapping for a single book level per side, with fields prefixed B0 and S0.
        /// Only the transaction time, the security id and the totals are shared between sides.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BankHQCBTTopofBookSnapshot ToBankTopOfBookSnapshot(this CUhqIHQCBTTopofBook c, string marketCode)
        {
            return new BankHQCBTTopofBookSnapshot()
            {
                TransTime = c.GetTransTime(),
                ProdCode = c.GetSecurityID(),
                MarketCode = marketCode,
                TotalAmt = c.GetTotalAmt(),
                OpenPrice = c.GetOpenPrice(),
                OpenYield2 = c.GetOpenYield2(),
                B0SettlTp = c.GetB0SettlTp(),
                S0SettlTp = c.GetS0SettlTp(),
                B0Price = c.GetB0Price(),
                S0Price = c.GetS0Price(),
                B0Yield2 = c.GetB0Yield2(),
                S0Yield2 = c.GetS0Yield2(),
                B0Amount = c.GetB0Amount(),
                S0Amount = c.GetS0Amount(),
                B0LeftAmt = c.GetB0LeftAmt(),
                S0LeftAmt = c.GetS0LeftAmt(),
            };
        }

        /// <summary>
        /// Direct mapping of five paired levels, B1 to B5 and S1 to S5. Each level has settlement
        /// type, price, yield, amount and left amount, and the level order follows the getter
        /// names.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BankHQCBTDepthofBookSnapshot ToBankDepthOfBookSnapshot(this CUhqIHQCBTDepthofBook c, string marketCode)
        {
            return new BankHQCBTDepthofBookSnapshot()
            {
                TransTime = c.GetTransTime(),
                ProdCode = c.GetSecurityID(),
                MarketCode = marketCode,
                TotalAmt = c.GetTotalAmt(),
                OpenPrice = c.GetOpenPrice(),
                OpenYield2 = c.GetOpenYield2(),
                B1SettlTp = c.GetB1SettlTp(),
                S1SettlTp = c.GetS1SettlTp(),
                B1Price = c.GetB1Price(),
                S1Price = c.GetS1Price(),
                B1Yield2 = c.GetB1Yield2(),
                S1Yield2 = c.GetS1Yield2(),
                B1Amount = c.GetB1Amount(),
                S1Amount = c.GetS1Amount(),
                B1LeftAmt = c.GetB1LeftAmt(),
                S1LeftAmt = c.GetS1LeftAmt(),
                B2SettlTp = c.GetB2SettlTp(),
                S2SettlTp = c.GetS2SettlTp(),
                B2Price = c.GetB2Price(),
                S2Price = c.GetS2Price(),
                B2Yield2 = c.GetB2Yield2(),
                S2Yield2 = c.GetS2Yield2(),
                B2Amount = c.GetB2Amount(),
                S2Amount = c.GetS2Amount(),
                B2LeftAmt = c.GetB2LeftAmt(),
                S2LeftAmt = c.GetS2LeftAmt(),
                B3SettlTp = c.GetB3SettlTp(),
                S3SettlTp = c.GetS3SettlTp(),
                B3Price = c.GetB3Price(),
                S3Price = c.GetS3Price(),
                B3Yield2 = c.GetB3Yield2(),
                S3Yield2 = c.GetS3Yield2(),
                B3Amount = c.GetB3Amount(),
                S3Amount = c.GetS3Amount(),
                B3LeftAmt = c.GetB3LeftAmt(),
                S3LeftAmt = c.GetS3LeftAmt(),
                B4SettlTp = c.GetB4SettlTp(),
                S4SettlTp = c.GetS4SettlTp(),
                B4Price = c.GetB4Price(),
                S4Price = c.GetS4Price(),
                B4Yield2 = c.GetB4Yield2(),
                S4Yield2 = c.GetS4Yield2(),
                B4Amount = c.GetB4Amount(),
                S4Amount = c.GetS4Amount(),
                B4LeftAmt = c.GetB4LeftAmt(),
                S4LeftAmt = c.GetS4LeftAmt(),
                B5SettlTp = c.GetB5SettlTp(),
                S5SettlTp = c.GetS5SettlTp(),
                B5Price = c.GetB5Price(),
                S5Price = c.GetS5Price(),
                B5Yield2 = c.GetB5Yield2(),
                S5Yield2 = c.GetS5Yield2(),
                B5Amount = c.GetB5Amount(),
                S5Amount = c.GetS5Amount(),
                B5LeftAmt = c.GetB5LeftAmt(),
                S5LeftAmt = c.GetS5LeftAmt(),
            };
        }

        /// <summary>
        /// Direct mapping of five paired levels. Each carries quote id, settlement type, price,
        /// yield, full price, amount, clearing method, settlement date, delivery type, settlement
        /// currency, currency rate, party and trader, in addition to the symbol and security type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BankHQCBTNewMarketMakingSnapshot ToBankNewMarketMakingSnapshot(this CUhqIHQCBTNewMarketMaking c, string marketCode)
        {
            return new BankHQCBTNewMarketMakingSnapshot()
            {
                ProdCode = c.GetSecurityID(),
                MarketCode = marketCode,
                Symbol = c.GetSymbol(),
                TransTime = c.GetTransTime(),
                SecurityTp = c.GetSecurityTp(),
                B1QuoteID = c.GetB1QuoteID(),
                S1QuoteID = c.GetS1QuoteID(),
                B1SettlTp = c.GetB1SettlTp(),
                S1SettlTp = c.GetS1SettlTp(),
                B1Price = c.GetB1Price(),
                S1Price = c.GetS1Price(),
                B1Yield2 = c.GetB1Yield2(),
                S1Yield2 = c.GetS1Yield2(),
                B1FullPrc = c.GetB1FullPrc(),
                S1FullPrc = c.GetS1FullPrc(),
                B1Amount = c.GetB1Amount(),
                S1Amount = c.GetS1Amount(),
                B1ClMethod = c.GetB1ClMethod(),
                S1ClMethod = c.GetS1ClMethod(),
                B1SettlDt = c.GetB1SettlDt(),
                S1SettlDt = c.GetS1SettlDt(),
                B1DelivTp = c.GetB1DelivTp(),
                S1DelivTp = c.GetS1DelivTp(),
                B1SettCur = c.GetB1SettCur(),
                S1SettCur = c.GetS1SettCur(),
                B1CurRate = c.GetB1CurRate(),
                S1CurRate = c.GetS1CurRate(),
                B1PartyID = c.GetB1PartyID(),
                S1PartyID = c.GetS1PartyID(),
                B1TraderID = c.GetB1TraderID(),
                S1TraderID = c.GetS1TraderID(),
                B2QuoteID = c.GetB2QuoteID(),
                S2QuoteID = c.GetS2QuoteID(),
                B2SettlTp = c.GetB2SettlTp(),
                S2SettlTp = c.GetS2SettlTp(),
                B2Price = c.GetB2Price(),
                S2Price = c.GetS2Price(),
                B2Yield2 = c.GetB2Yield2(),
                S2Yield2 = c.GetS2Yield2(),
                B2FullPrc = c.GetB2FullPrc(),
                S2FullPrc = c.GetS2FullPrc(),
                B2Amount = c.GetB2Amount(),
                S2Amount = c.GetS2Amount(),
                B2ClMethod = c.GetB2ClMethod(),
                S2ClMethod = c.GetS2ClMethod(),
                B2SettlDt = c.GetB2SettlDt(),
                S2SettlDt = c.GetS2SettlDt(),
                B2DelivTp = c.GetB2DelivTp(),
                S2DelivTp = c.GetS2DelivTp(),
                B2SettCur = c.GetB2SettCur(),
                S2SettCur = c.GetS2SettCur(),
                B2CurRate = c.GetB2CurRate(),
                S2CurRate = c.GetS2CurRate(),
                B2PartyID = c.GetB2PartyID(),
                S2PartyID = c.GetS2PartyID(),
                B2TraderID = c.GetB2TraderID(),
                S2TraderID = c.GetS2TraderID(),
                B3QuoteID = c.GetB3QuoteID(),
                S3QuoteID = c.GetS3QuoteID(),
                B3SettlTp = c.GetB3SettlTp(),
                S3SettlTp = c.GetS3SettlTp(),
                B3Price = c.GetB3Price(),
                S3Price = c.GetS3Price(),
                B3Yield2 = c.GetB3Yield2(),
                S3Yield2 = c.GetS3Yield2(),
                B3FullPrc = c.GetB3FullPrc(),
                S3FullPrc = c.GetS3FullPrc(),
                B3Amount = c.GetB3Amount(),
                S3Amount = c.GetS3Amount(),
                B3ClMethod = c.GetB3ClMethod(),
                S3ClMethod = c.GetS3ClMethod(),
                B3SettlDt = c.GetB3SettlDt(),
                S3SettlDt = c.GetS3SettlDt(),
                B3DelivTp = c.GetB3DelivTp(),
                S3DelivTp = c.GetS3DelivTp(),
                B3SettCur = c.GetB3SettCur(),
                S3SettCur = c.GetS3SettCur(),
                B3CurRate = c.GetB3CurRate(),
                S3CurRate = c.GetS3CurRate(),
                B3PartyID = c.GetB3PartyID(),
                S3PartyID = c.GetS3PartyID(),
                B3TraderID = c.GetB3TraderID(),
                S3TraderID = c.GetS3TraderID(),
                B4QuoteID = c.GetB4QuoteID(),
                S4QuoteID = c.GetS4QuoteID(),
                B4SettlTp = c.GetB4SettlTp(),
                S4SettlTp = c.GetS4SettlTp(),
                B4Price = c.GetB4Price(),
                S4Price = c.GetS4Price(),
                B4Yield2 = c.GetB4Yield2(),
                S4Yield2 = c.GetS4Yield2(),
                B4FullPrc = c.GetB4FullPrc(),
                S4FullPrc = c.GetS4FullPrc(),
                B4Amount = c.GetB4Amount(),
                S4Amount = c.GetS4Amount(),
                B4ClMethod = c.GetB4ClMethod(),
                S4ClMethod = c.GetS4ClMethod(),
                B4SettlDt = c.GetB4SettlDt(),
                S4SettlDt = c.GetS4SettlDt(),
                B4DelivTp = c.GetB4DelivTp(),
                S4DelivTp = c.GetS4DelivTp(),
                B4SettCur = c.GetB4SettCur(),
                S4SettCur = c.GetS4SettCur(),
                B4CurRate = c.GetB4CurRate(),
                S4CurRate = c.GetS4CurRate(),
                B4PartyID = c.GetB4PartyID(),
                S4PartyID = c.GetS4PartyID(),
                B4TraderID = c.GetB4TraderID(),
                S4TraderID = c.GetS4TraderID(),
                B5QuoteID = c.GetB5QuoteID(),
                S5QuoteID = c.GetS5QuoteID(),
                B5SettlTp = c.GetB5SettlTp(),
                S5SettlTp = c.GetS5SettlTp(),
                B5Price = c.GetB5Price(),
                S5Price = c.GetS5Price(),
                B5Yield2 = c.GetB5Yield2(),
                S5Yield2 = c.GetS5Yield2(),
                B5FullPrc = c.GetB5FullPrc(),
                S5FullPrc = c.GetS5FullPrc(),
                B5Amount = c.GetB5Amount(),
                S5Amount = c.GetS5Amount(),
                B5ClMethod = c.GetB5ClMethod(),
                S5ClMethod = c.GetS5ClMethod(),
                B5SettlDt = c.GetB5SettlDt(),
                S5SettlDt = c.GetS5SettlDt(),
                B5DelivTp = c.GetB5DelivTp(),
                S5DelivTp = c.GetS5DelivTp(),
                B5SettCur = c.GetB5SettCur(),
                S5SettCur = c.GetS5SettCur(),
                B5CurRate = c.GetB5CurRate(),
                S5CurRate = c.GetS5CurRate(),
                B5PartyID = c.GetB5PartyID(),
                S5PartyID = c.GetS5PartyID(),
                B5TraderID = c.GetB5TraderID(),
                S5TraderID = c.GetS5TraderID(),
            };
        }

        /// <summary>
        /// Direct mapping of five paired levels of type, quote id, price, yield, amount, delivery
        /// type, comment and broker type. SettlTp is one value for the whole record rather than one
        /// per level.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BankHQCBTWDHBSnapshot ToBankWdhbSnapshot(this CUhqIHQCBTWDHB c, string marketCode)
        {
            return new BankHQCBTWDHBSnapshot()
            {
                ProdCode = c.GetSecurityID(),
                MarketCode = marketCode,
                SettlTp = c.GetSettlTp(),
                TransTime = c.GetTransTime(),
                B1Type = c.GetB1Type(),
                S1Type = c.GetS1Type(),
                B1QuoteID = c.GetB1QuoteID(),
                S1QuoteID = c.GetS1QuoteID(),
                B1Price = c.GetB1Price(),
                S1Price = c.GetS1Price1(),
                B1Yield2 = c.GetB1Yield2(),
                S1Yield2 = c.GetS1Yield2(),
                B1Amount = c.GetB1Amount(),
                S1Amount = c.GetS1Amount(),
                B1DelivTp = c.GetB1DelivTp(),
                S1DelivTp = c.GetS1DelivTp(),
                B1Comment = c.GetB1Comment(),
                S1Comment = c.GetS1Comment(),
                B1BrokerTp = c.GetB1BrokerTp(),
                S1BrokerTp = c.GetS1BrokerTp(),
                B2Type = c.GetB2Type(),
                S2Type = c.GetS2Type(),
                B2QuoteID = c.GetB2QuoteID(),
                S2QuoteID = c.GetS2QuoteID(),
                B2Price = c.GetB2Price(),
                S2Price = c.GetS2Price(),
                B2Yield2 = c.GetB2Yield2(),
                S2Yield2 = c.GetS2Yield2(),
                B2Amount = c.GetB2Amount(),
                S2Amount = c.GetS2Amount(),
                B2DelivTp = c.GetB2DelivTp(),
                S2DelivTp = c.GetS2DelivTp(),
                B2Comment = c.GetB2Comment(),
                S2Comment = c.GetS2Comment(),
                B2BrokerTp = c.GetB2BrokerTp(),
                S2BrokerTp = c.GetS2BrokerTp(),
                B3Type = c.GetB3Type(),
                S3Type = c.GetS3Type(),
                B3QuoteID = c.GetB3QuoteID(),
                S3QuoteID = c.GetS3QuoteID(),
                B3Price = c.GetB3Price(),
                S3Price = c.GetS3Price(),
                B3Yield2 = c.GetB3Yield2(),
                S3Yield2 = c.GetS3Yield2(),
                B3Amount = c.GetB3Amount(),
                S3Amount = c.GetS3Amount(),
                B3DelivTp = c.GetB3DelivTp(),
                S3DelivTp = c.GetS3DelivTp(),
                B3Comment = c.GetB3Comment(),
                S3Comment = c.GetS3Comment(),
                B3BrokerTp = c.GetB3BrokerTp(),
                S3BrokerTp = c.GetS3BrokerTp(),
                B4Type = c.GetB4Type(),
                S4Type = c.GetS4Type(),
                B4QuoteID = c.GetB4QuoteID(),
                S4QuoteID = c.GetS4QuoteID(),
                B4Price = c.GetB4Price(),
                S4Price = c.GetS4Price(),
                B4Yield2 = c.GetB4Yield2(),
                S4Yield2 = c.GetS4Yield2(),
                B4Amount = c.GetB4Amount(),
                S4Amount = c.GetS4Amount(),
                B4DelivTp = c.GetB4DelivTp(),
                S4DelivTp = c.GetS4DelivTp(),
                B4Comment = c.GetB4Comment(),
                S4Comment = c.GetS4Comment(),
                B4BrokerTp = c.GetB4BrokerTp(),
                S4BrokerTp = c.GetS4BrokerTp(),
                B5Type = c.GetB5Type(),
                S5Type = c.GetS5Type(),
                B5QuoteID = c.GetB5QuoteID(),
                S5QuoteID = c.GetS5QuoteID(),
                B5Price = c.GetB5Price(),
                S5Price = c.GetS5Price(),
                B5Yield2 = c.GetB5Yield2(),
                S5Yield2 = c.GetS5Yield2(),
                B5Amount = c.GetB5Amount(),
                S5Amount = c.GetS5Amount(),
                B5DelivTp = c.GetB5DelivTp(),
                S5DelivTp = c.GetS5DelivTp(),
                B5Comment = c.GetB5Comment(),
                S5Comment = c.GetS5Comment(),
                B5BrokerTp = c.GetB5BrokerTp(),
                S5BrokerTp = c.GetS5BrokerTp(),
            };
        }

        /// <summary>
        /// Fills only the header and single-level fields. The six-level book is written separately
        /// by FillBankTwoWayQuoteSnapshot on the same kind of object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BankHQCBTSumscopeTwoWayQuoteSnapshot ToBankTwoWayQuoteSnapshot(this CUhqIHQCBTSumscopeTwoWayQuote c, string marketCode)
        {
            return new BankHQCBTSumscopeTwoWayQuoteSnapshot()
            {
                ProdCode = c.GetSecurityID(),
                MarketCode = marketCode,
                Symbol = c.GetSymbol(),
                QuoteTime = c.GetQuoteTime(),
                BidSize = c.GetBidSize(),
                OfferSize = c.GetOfferSize(),
                BidYield = c.GetBidYield(),
                OfferYield = c.GetOfferYield(),
                BidNetPrice = c.GetBidNetPrice(),
                OfferNetPrice = c.GetOfferNetPrice(),
                BidComment = c.GetBidComment(),
                OfferComment = c.GetOfferComment(),
                BrokerType = c.GetBrokerType(),
            };
        }

        /// <summary>
        /// Writes six levels of net price, size, broker type and yield onto q and returns it, or
        /// onto a new snapshot when q is null. Passing the result of ToBankTwoWayQuoteSnapshot
        /// keeps its header fields, because only level fields are assigned here. The object passed
        /// in is modified in place.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BankHQCBTSumscopeTwoWayQuoteSnapshot FillBankTwoWayQuoteSnapshot(this CUhqIHQCBTSumscopeTwoWayQuote c, BankHQCBTSumscopeTwoWayQuoteSnapshot q)
        {
            // With a null q, the returned snapshot has level data only, with no product or market
            // code.
            BankHQCBTSumscopeTwoWayQuoteSnapshot s = q ?? new BankHQCBTSumscopeTwoWayQuoteSnapshot();
            s.B1Price = c.GetBidNetPrice1();
            s.S1Price = c.GetOfferNetPrice1();
            s.B1Amount = c.GetBidSize1();
            s.S1Amount = c.GetOfferSize1();
            s.B2Price = c.GetBidNetPrice2();
            s.S2Price = c.GetOfferNetPrice2();
            s.B2Amount = c.GetBidSize2();
            s.S2Amount = c.GetOfferSize2();
            s.B3Price = c.GetBidNetPrice3();
            s.S3Price = c.GetOfferNetPrice3();
            s.B3Amount = c.GetBidSize3();
            s.S3Amount = c.GetOfferSize3();
            s.B4Price = c.GetBidNetPrice4();
            s.S4Price = c.GetOfferNetPrice4();
            s.B4Amount = c.GetBidSize4();
            s.S4Amount = c.GetOfferSize4();
            s.B5Price = c.GetBidNetPrice5();
            s.S5Price = c.GetOfferNetPrice5();
            s.B5Amount = c.GetBidSize5();
            s.S5Amount = c.GetOfferSize5();
            s.B1BrokType = c.GetBidBrokerType1();
            s.B2BrokType = c.GetBidBrokerType2();
            s.B3BrokType = c.GetBidBrokerType3();
            s.B4BrokType = c.GetBidBrokerType4();
            s.B5BrokType = c.GetBidBrokerType5();
            s.S1BrokType = c.GetOfferBrokerType1();
            s.S2BrokType = c.GetOfferBrokerType2();
            s.S3BrokType = c.GetOfferBrokerType3();
            s.S4BrokType = c.GetOfferBrokerType4();
            s.S5BrokType = c.GetOfferBrokerType5();
            s.B1Yield = c.GetBidYield1();
            s.S1Yield = c.GetOfferYield1();
            s.B2Yield = c.GetBidYield2();
            s.S2Yield = c.GetOfferYield2();
            s.B3Yield = c.GetBidYield3();
            s.S3Yield = c.GetOfferYield3();
            s.B4Yield = c.GetBidYield4();
            s.S4Yield = c.GetOfferYield4();
            s.B5Yield = c.GetBidYield5();
            s.S5Yield = c.GetOfferYield5();
            s.B6Price = c.GetBidNetPrice6();
            s.S6Price = c.GetOfferNetPrice6();
            s.B6Amount = c.GetBidSize6();
            s.S6Amount = c.GetOfferSize6();
            s.B6BrokType = c.GetBidBrokerType6();
            s.S6BrokType = c.GetOfferBrokerType6();
            s.B6Yield = c.GetBidYield6();
            s.S6Yield = c.GetOfferYield6();
            return s;
        }

        /// <summary>
        /// Copies both legs' fields. ProdCode is then taken from Symbol rather than SecurityID, and
        /// is set after the initializer because it reads b.Symbol.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BankHQCBTMarketMaking ToBankMarketMaking(this CUhqIHQCBTMarketMaking c, string marketCode)
        {
            BankHQCBTMarketMaking b = new BankHQCBTMarketMaking()
            {
                BLegDType = c.GetBLegDType(),
                BLegOrdQty = c.GetBLegOrdQty(),
                BLegPrice = c.GetBLegPrice(),
                BLegPrin = c.GetBLegPrin(),
                BLegTPrcpl = c.GetBLegTPrcpl(),
                BLegType = c.GetBLegType(),
                BlegYield = c.GetBlegYield(),
                BPartyID = c.GetBPartyID(),
                BPartyNm = c.GetBPartyNm(),
                BTrdName = c.GetBTrdName(),
                ID = c.GetID(),
                QStatus = c.GetQStatus(),
                QuoteTime = c.GetQuoteTime(),
                SecurityID = c.GetSecurityID(),
                Side = c.GetSide(),
                SLegDType = c.GetSLegDType(),
                SLegOrdQty = c.GetSLegOrdQty(),
                SLegPrice = c.GetSLegPrice(),
                SLegPrin = c.GetSLegPrin(),
                SLegTPrcpl = c.GetSLegTPrcpl(),
                SLegType = c.GetSLegType(),
                SlegYield = c.GetSlegYield(),
                Symbol = c.GetSymbol(),
                TransTime = c.GetTransTime(),
            };
            b.ProdCode = b.Symbol;
            b.MarketCode = marketCode;
            return b;
        }

        /// <summary>
        /// Same pattern as ToBankMarketMaking: ProdCode is copied from Symbol once the initializer
        /// has run, and SecurityID stays a separate field.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BankHQCBTMarketOrder ToBankMarketOrder(this CUhqIHQCBTMarketOrder c, string marketCode)
        {
            BankHQCBTMarketOrder b = new BankHQCBTMarketOrder()
            {
                ExecID = c.GetExecID(),
                ExecType = c.GetExecType(),
                LastQty = c.GetLastQty(),
                Price = c.GetPrice(),
                SecurityID = c.GetSecurityID(),
                Side = c.GetSide(),
                Symbol = c.GetSymbol(),
                TradeDate = c.GetTradeDate(),
                TradeTime = c.GetTradeTime(),
                TradeType = c.GetTradeType(),
                TransTime = c.GetTransTime(),
                TrMethod = c.GetTrMethod(),
                Yld2 = c.GetYld2(),
            };
            b.ProdCode = b.Symbol;
            b.MarketCode = marketCode;
            return b;
        }

        /// <summary>
        /// Here ProdCode comes from SecurityID and Name from Symbol, the reverse choice of the two
        /// converters above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BankHQCBTBrokerOrder ToBankBrokerOrder(this CUhqIHQCBTBrokerOrder c, string marketCode)
        {
            return new BankHQCBTBrokerOrder()
            {
                MarketCode = marketCode,
                ProdCode = c.GetSecurityID(),
                Name = c.GetSymbol(),
                TradeTime = c.GetTradeTime(),
                LastPrice = c.GetLastPrice(),
                SettlType = c.GetSettlType(),
                BrokerType = c.GetBrokerType(),
            };
        }

        /// <summary>
        /// Builds a bond snapshot from a flat record. Prices are divided by a divisor taken from
        /// the exchange's sessions, quantities and yields are kept as they are, and Change and
        /// ChangePct are derived from the last price and previous close.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BondGSCJSnapshot ToBondGscjSnapshot(this H5BondGscjSnapshot c, string marketCode)
        {
            string prodcode = c.GetsStockCode();
            string name = c.GetsStockName();
            BondGSCJSnapshot q = new BondGSCJSnapshot(prodcode, "", name);

            DateTime initDate = DateTime.MinValue;
            string[] validFormats = new string[] { "yyyyMMddHHmmssfff" };
            // GetiInitDate is right-padded with zeros to 17 characters, so an 8-digit yyyyMMdd
            // value becomes the start of that day with every time part zero. If parsing fails,
            // InitDate is left at its default.
            if (DateTime.TryParseExact(c.GetiInitDate().ToString().PadRight(17, '0'), validFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out initDate))
                q.InitDate = initDate;
            q.MarketCode = marketCode;
            int kLen = 0;
            // The lookup reads q.Mic after MarketCode has been assigned. The divisor is the end
            // time of the exchange's first session, or 1000 when the exchange is unknown, has no
            // session, or reports 0 or less. With the fallback, for example, a raw close of 100250
            // becomes 100.25.
            MarketInfo2 p = MarketCatalog.MarketRegistry.FindExchange(q.Mic);
            if (p != null)
                kLen = p.GetSessions().FirstOrDefault()?.GetEndTime() ?? 0;

            if (kLen <= 0)
                kLen = 1000;
            q.MarketNo = c.GetsMarketNo();
            q.TimeStamp = c.GetiTimeStamp();
            try
            {
                decimal d;//昨日收
                // Each value goes through ToString and decimal.TryParse, which uses the current
                // culture. A value that does not parse leaves the field at its default instead of
                // throwing.
                if (decimal.TryParse(c.GetdYesterdayClosePrice().ToString(), out d))
                    q.PreClosePrice = d / kLen;
                decimal d1; //昨日均
                if (decimal.TryParse(c.GetdYesterdayWeightedAvgPrice().ToString(), out d1))
                    q.PreWAvgPrice = d1 / kLen;
                decimal d2;
                if (decimal.TryParse(c.GetdOpenPrice().ToString(), out d2))
                    q.OpenPrice = d2 / kLen;
                decimal d3;
                if (decimal.TryParse(c.GetdHighPrice().ToString(), out d3))
                    q.HighPrice = d3 / kLen;
                decimal d4;
                if (decimal.TryParse(c.GetdLowPrice().ToString(), out d4))
                    q.LowPrice = d4 / kLen;
                decimal d5;
                if (decimal.TryParse(c.GetdLastPrice().ToString(), out d5))
                    q.LastPrice = d5 / kLen;
                decimal d6;
                if (decimal.TryParse(c.GetdWeightedAvgPrice().ToString(), out d6))
                    q.WAvgPrice = d6 / kLen;

                // Quantities, amounts and counts are copied without the kLen scaling.
                decimal d7;
                if (decimal.TryParse(c.GetdTotalQty().ToString(), out d7))
                    q.TotalAmount = d7;
                decimal d8;
                if (decimal.TryParse(c.GetdTotalAmount().ToString(), out d8))
                    q.TotalBalance = d8;
                decimal d9;
                if (decimal.TryParse(c.GetdTotalNum().ToString(), out d9))
                    q.TotalNum = d9;

                // Yields are also left unscaled. Only the seven price fields above are divided.
                decimal d10;//昨日收收益
                if (decimal.TryParse(c.GetdYesterdayCloseYield().ToString(), out d10))
                    q.PreCloseYield = d10;
                decimal d11; //昨加权平均收益
                if (decimal.TryParse(c.GetdYesterdayWeightedAvgYield().ToString(), out d11))
                    q.PreWAvgYield = d11;
                decimal d12;
                if (decimal.TryParse(c.GetdOpenYield().ToString(), out d12))
                    q.OpenYield = d12;
                decimal d13;
                if (decimal.TryParse(c.GetdHighYield().ToString(), out d13))
                    q.HighYield = d13;
                decimal d14;
                if (decimal.TryParse(c.GetdLowYield().ToString(), out d14))
                    q.LowYield = d14;
                decimal d15;
                if (decimal.TryParse(c.GetdLastYield().ToString(), out d15))
                    q.LastYield = d15;
                decimal d16; //加权平均收益率
                if (decimal.TryParse(c.GetdWeightedAvgYield().ToString(), out d16))
                    q.WAvgYield = d16;

                // CodeType is taken as the feed string, with no mapping.
                q.CodeType = c.GetsCodeType();
                // Change is computed even when the previous close is 0, but the percentage only
                // when it is non-zero. For example, a LastPrice of 100.50 and a PreClosePrice of
                // 100.00 give Change 0.50 and ChangePct 0.50.
                q.Change = q.LastPrice - q.PreClosePrice;
                if (q.PreClosePrice != 0)
                    q.ChangePct = Convert.ToDecimal((q.Change / q.PreClosePrice * 100).ToString("F2"));
            }
            catch (Exception ex)
            {
                // Any exception is logged, and the partly filled snapshot is still returned.
                QuoteAdapterLogger.Logger.LogException(ex);
            }
            return q;
        }

        /// <summary>
        /// Builds a one-entry bid and offer list from a flat record. Net and full prices are scaled
        /// by kLen, while quantities, ratios and accrued interest are left as they are. The kLen
        /// lookup runs here before InitDate, which is the reverse of ToBondGscjSnapshot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BondQDBJSnapshot ToBondQdbjSnapshot(this H5BondQdbjSnapshot c, string marketCode)
        {
            string prodcode = c.GetsStockCode();
            string name = c.GetsStockName();
            BondQDBJSnapshot q = new BondQDBJSnapshot();
            q.ProdCode = prodcode;
            q.Name = name;
            q.MarketCode = marketCode;
            int kLen = 0;
            MarketInfo2 p = MarketCatalog.MarketRegistry.FindExchange(q.Mic);
            if (p != null)
                kLen = p.GetSessions().FirstOrDefault()?.GetEndTime() ?? 0;

            if (kLen <= 0)
                kLen = 1000;
            DateTime initDate = DateTime.MinValue;
            string[] validFormats = new string[] { "yyyyMMddHHmmssfff" };
            if (DateTime.TryParseExact(c.GetiInitDate().ToString().PadRight(17, '0'), validFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out initDate))
                q.InitDate = initDate;
            q.MarketNo = c.GetsMarketNo();

            // Exactly one bid object is added per call, carrying both the buy and the sale side.
            q.BidOffers = new List<BondQDBJBid>();
            BondQDBJBid bid = new BondQDBJBid();
            bid.BuyOrderNo = c.GetsBuyOrderNo();
            bid.BuyQuoteTime = c.GetiBuyQuoteTime();
            bid.BuyQuoter = c.GetsBuyQuoter();
            // Exceptions in the parsing are swallowed without logging. Fields set before the
            // failure keep their values, and the bid is still added.
            try
            {
                decimal d;
                if (decimal.TryParse(c.GetdBuyNetPrice().ToString(), out d))
                    bid.BuyNetPrice = d / kLen;
                decimal d1;
                if (decimal.TryParse(c.GetdBuyQty().ToString(), out d1))
                    bid.BuyQty = d1;
                decimal d2;
                if (decimal.TryParse(c.GetdBuyAllPrice().ToString(), out d2))
                    bid.BuyAllPrice = d2 / kLen;
                decimal d3;
                if (decimal.TryParse(c.GetdBuyProfitRatio().ToString(), out d3))
                    bid.BuyProfitRatio = d3;
                bid.SaleOrderNo = c.GetsSaleOrderNo();
                bid.SaleQuoteTime = c.GetiSaleQuoteTime();
                bid.SaleQuoter = c.GetsSaleQuoter();
                decimal d4;
                if (decimal.TryParse(c.GetdSaleNetPrice().ToString(), out d4))
                    bid.SaleNetPrice = d4 / kLen;
                decimal d5;
                if (decimal.TryParse(c.GetdSaleQty().ToString(), out d5))
                    bid.SaleQty = d5;
                decimal d6;
                if (decimal.TryParse(c.GetdSaleAllPrice().ToString(), out d6))
                    bid.SaleAllPrice = d6 / kLen;
                decimal d7;
                if (decimal.TryParse(c.GetdSaleProfitRatio().ToString(), out d7))
                    bid.SaleProfitRatio = d7;
                decimal d8;
                if (decimal.TryParse(c.GetdAccruedInterest().ToString(), out d8))
                    bid.AccruedInterest = d8;
                // RecordStatus is parsed from a string. A value that does not parse keeps the
                // bid's default, and the snapshot's RecordStatus copies whatever the bid ends up
                // with.
                int d9;
                if (int.TryParse(c.GetsRecordStatus(), out d9))
                    bid.RecordStatus = d9;
            }
            catch (Exception)
            {
            }
            q.BidOffers.Add(bid);
            q.RecordStatus = bid.RecordStatus;
            return q;
        }

        /// <summary>
        /// Builds the snapshot from the cached GSQDBJ quote and returns null when the cache has
        /// none. It creates one BondQDBJBid per entry up to GSBJCount, using the same kLen scaling
        /// as ToBondQdbjSnapshot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BondQDBJSnapshot BuildBondQdbjSnapshot(this IStockInfo c, int marketType)
        {
            IStockInitInfo stockInitInfo = c.GetInItInfo();
            IGSQDBJQuote q = c.GetGSQDBJQuoteCache();
            if (q != null)
            {
                // The market code comes from the init info, and the product code and name from the
                // cached quote.
                string marketCode = MarketCatalog.MarketRegistry.GetInstrumentCode(stockInitInfo.MarketType, stockInitInfo.CodeType);
                BondQDBJSnapshot quote = new BondQDBJSnapshot 
                { 
                    BidOffers = new List<BondQDBJBid>() 
                };
                quote.ProdCode = q.StockCode;
                quote.Name = q.StockName;
                quote.MarketCode = marketCode;
                int kLen = 0;
                MarketInfo2 p = MarketCatalog.MarketRegistry.FindExchange(quote.Mic);
                if (p != null)
                    kLen = p.GetSessions().FirstOrDefault()?.GetEndTime() ?? 0;

                // The same fallback to 1000 as in the other bond converters.
                if (kLen <= 0)
                    kLen = 1000;
                DateTime initDate = DateTime.MinValue;
                string[] validFormats = new string[] { "yyyyMMddHHmmssfff" };
                if (DateTime.TryParseExact(q.InitDate.ToString().PadRight(17, '0'), validFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out initDate))
                    quote.InitDate = initDate;
                quote.MarketNo = q.MarketNo;
                int bCount = q.GSBJCount;
                // A GSBJCount of 0 returns a snapshot with an empty BidOffers list, not null.
                for (int i = 0; i < bCount; i++)
                {
                    PeerQuote bid1 = q.GetGSQDBJByIndex(i);
                    BondQDBJBid bid = new BondQDBJBid();
                    bid.BuyOrderNo = bid1.GetsBuyOrderNo();
                    bid.BuyQuoteTime = bid1.GetiBuyQuoteTime();
                    bid.BuyQuoter = bid1.GetsBuyQuoter();
                    try
                    {
                        decimal d;
                        if (decimal.TryParse(bid1.GetdBuyNetPrice().ToString(), out d))
                               bid.BuyNetPrice = d / kLen;
                        decimal d1;
                        if (decimal.TryParse(bid1.GetdBuyQty().ToString(), out d1))
                            bid.BuyQty = d1;
                        decimal d2;
                        if (decimal.TryParse(bid1.GetdBuyAllPrice().ToString(), out d2))
                            bid.BuyAllPrice = d2 / kLen;
                        decimal d3;
                        if (decimal.TryParse(bid1.GetdBuyProfitRatio().ToString(), out d3))
                            bid.BuyProfitRatio = d3;
                        bid.SaleOrderNo = bid1.GetsSaleOrderNo();
                        bid.SaleQuoteTime = bid1.GetiSaleQuoteTime();
                        bid.SaleQuoter = bid1.GetsSaleQuoter();
                        decimal d4;
                        if (decimal.TryParse(bid1.GetdSaleNetPrice().ToString(), out d4))
                            bid.SaleNetPrice = d4 / kLen;
                        decimal d5;
                        if (decimal.TryParse(bid1.GetdSaleQty().ToString(), out d5))
                            bid.SaleQty = d5;
                        decimal d6;
                        if (decimal.TryParse(bid1.GetdSaleAllPrice().ToString(), out d6))
                            bid.SaleAllPrice = d6 / kLen;
                        decimal d7;
                        if (decimal.TryParse(bid1.GetdSaleProfitRatio().ToString(), out d7))
                            bid.SaleProfitRatio = d7;
                        decimal d8;
                        if (decimal.TryParse(bid1.GetdAccruedInterest().ToString(), out d8))
                            bid.AccruedInterest = d8;
                        // Set last in the try block, so only entries that parsed without an
                        // exception get RecordStatus 1. An entry whose parsing threw keeps its
                        // default status and is still added.
                        bid.RecordStatus = 1;
                    }
                    catch (Exception)
                    {
                    }
                    quote.BidOffers.Add(bid);
                }
                return quote;
            }
            return null;
        }

        /// <summary>
        /// Same per-entry mapping as BuildBondQdbjSnapshot, but it starts from the quote itself.
        /// The market code comes from marketType with code type 0, and no null result is possible.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BondQDBJSnapshot ToBondQdbjSnapshotFromQuote(this IGSQDBJQuote c, int marketType)
        {
            // Code type 0 is used for every quote, whatever instrument it holds.
            string marketCode = MarketCatalog.MarketRegistry.GetInstrumentCode(marketType, 0);
            BondQDBJSnapshot quote = new BondQDBJSnapshot()
            {
                BidOffers = new List<BondQDBJBid>(),
            };
            quote.ProdCode = c.StockCode;
            quote.Name = c.StockName;
            quote.MarketCode = marketCode;
            int kLen = 0;
            MarketInfo2 p = MarketCatalog.MarketRegistry.FindExchange(quote.Mic);
            if (p != null)
                kLen = p.GetSessions().FirstOrDefault()?.GetEndTime() ?? 0;

            if (kLen <= 0)
                kLen = 1000;
            DateTime initDate = DateTime.MinValue;
            string[] validFormats = new string[] { "yyyyMMddHHmmssfff" };
            if (DateTime.TryParseExact(c.InitDate.ToString().PadRight(17, '0'), validFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out initDate))
                quote.InitDate = initDate;
            quote.MarketNo = c.MarketNo;
            int bCount = c.GSBJCount;
            for (int i = 0; i < bCount; i++)
            {
                PeerQuote bid1 = c.GetGSQDBJByIndex(i);
                BondQDBJBid bid = new BondQDBJBid();
                bid.BuyOrderNo = bid1.GetsBuyOrderNo();
                bid.BuyQuoteTime = bid1.GetiBuyQuoteTime();
                bid.BuyQuoter = bid1.GetsBuyQuoter();
                try
                {
                    decimal d;
                    if (decimal.TryParse(bid1.GetdBuyNetPrice().ToString(), out d))
                        bid.BuyNetPrice = d / kLen;
                    decimal d1;
                    if (decimal.TryParse(bid1.GetdBuyQty().ToString(), out d1))
                        bid.BuyQty = d1;
                    decimal d2;
                    if (decimal.TryParse(bid1.GetdBuyAllPrice().ToString(), out d2))
                        bid.BuyAllPrice = d2 / kLen;
                    decimal d3;
                    if (decimal.TryParse(bid1.GetdBuyProfitRatio().ToString(), out d3))
                        bid.BuyProfitRatio = d3;
                    bid.SaleOrderNo = bid1.GetsSaleOrderNo();
                    bid.SaleQuoteTime = bid1.GetiSaleQuoteTime();
                    bid.SaleQuoter = bid1.GetsSaleQuoter();
                    decimal d4;
                    if (decimal.TryParse(bid1.GetdSaleNetPrice().ToString(), out d4))
                        bid.SaleNetPrice = d4 / kLen;
                    decimal d5;
                    if (decimal.TryParse(bid1.GetdSaleQty().ToString(), out d5))
                        bid.SaleQty = d5;
                    decimal d6;
                    if (decimal.TryParse(bid1.GetdSaleAllPrice().ToString(), out d6))
                        bid.SaleAllPrice = d6 / kLen;
                    decimal d7;
                    if (decimal.TryParse(bid1.GetdSaleProfitRatio().ToString(), out d7))
                        bid.SaleProfitRatio = d7;
                    decimal d8;
                    if (decimal.TryParse(bid1.GetdAccruedInterest().ToString(), out d8))
                        bid.AccruedInterest = d8;
                    bid.RecordStatus = 1;
                }
                catch (Exception)
                {
                }
                quote.BidOffers.Add(bid);
            }
            return quote;
        }

        /// <summary>
        /// Fields that need parsing are set only when parsing succeeds: prices, amounts, the two
        /// enums, the transaction time and the limits. A bad value leaves that field at its default
        /// instead of throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static NewBondMarketOrder ToNewBondMarketOrder(this CUhqINewBondHq c, string marketCode)
        {
            NewBondMarketOrder marketOrder = new NewBondMarketOrder();
            marketOrder.MarketCode = marketCode;
            marketOrder.RecordNo = c.GetRecordNo();
            marketOrder.ReportSeat = c.GetReportSeat();
            marketOrder.ProdCode = c.GetReportCode();
            decimal entrustPrice;
            if (decimal.TryParse(c.GetEntrustPrice().ToString(), out entrustPrice))
                marketOrder.EntrustPrice = entrustPrice;
            decimal entrustAmount;
            if (decimal.TryParse(c.GetEntrustAmount().ToString(), out entrustAmount))
                marketOrder.EntrustAmount = entrustAmount;
            NewBondDirection direction;
            // Enum.TryParse accepts a member name or a numeric string. A numeric value that
            // matches no member still parses, whereas an unknown name fails.
            if (Enum.TryParse(c.GetSide(), out direction))
                marketOrder.Direction = direction;//买卖
            DateTime dateTime = DateTime.MinValue;
            string[] validFormats = new string[] { "yyyyMMddHHmmss" };
            // The date and the zero-padded 6-digit time are joined to form yyyyMMddHHmmss. For
            // example, a time of 93005 becomes 093005, that is 09:30:05.
            if (DateTime.TryParseExact(c.GetTransactDate() + c.GetTransactTime().PadLeft(6, '0'), validFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime))
                marketOrder.TransactDate = dateTime;
            MDStreamType mdStreamType;
            if (Enum.TryParse(c.GetMDStreamID(), out mdStreamType))
                marketOrder.StreamType = mdStreamType;
            marketOrder.OrderType = c.GetOrdType();
            marketOrder.QuoteID = c.GetQuoteID();
            marketOrder.MemberID = c.GetMemberID();
            marketOrder.InvestorType = c.GetInvestorType();
            marketOrder.InvestorID = c.GetInvestorID();
            marketOrder.InvestorName = c.GetInvestorName();
            marketOrder.TraderCode = c.GetTraderCode();
            marketOrder.SettlePeriod = c.GetSettlPeriod();
            marketOrder.SettleType = c.GetSettlType();
            marketOrder.Memo = c.GetMemo();
            marketOrder.SecondaryOrderID = c.GetSecondaryOrderID();
            marketOrder.BidTransType = c.GetBidTransType();
            NewBondBidExecInstType bidExecInstType;
            // The value is turned into a string first, so Enum.TryParse follows the same
            // name-or-number rules as for the direction.
            if (Enum.TryParse(c.GetBidExecInstType().ToString(), out bidExecInstType))
                marketOrder.BidExecInstType = bidExecInstType;
            decimal lowLimitPrice;
            if (decimal.TryParse(c.GetLowLimitPrice().ToString(), out lowLimitPrice))
                marketOrder.LowLimitPrice = lowLimitPrice;
            decimal highLimitPrice;
            if (decimal.TryParse(c.GetHighLimitPrice().ToString(), out highLimitPrice))
                marketOrder.HighLimitPrice = highLimitPrice;
            decimal minQty;
            if (decimal.TryParse(c.GetMinQty().ToString(), out minQty))
                marketOrder.MinQty = minQty;
            marketOrder.TradeDate = c.GetTradeDate();
            marketOrder.ExecType = c.GetExecType();
            return marketOrder;
        }

        /// <summary>
        /// Same parsing style as ToNewBondMarketOrder for a trade record: each parsed field is
        /// assigned only on success, and the plain strings and sequence numbers are copied
        /// directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static NewBondTranscationInfo ToNewBondTranscationInfo(this CUhqINewBondTransHq c, string marketCode)
        {
            NewBondTranscationInfo transcationInfo = new NewBondTranscationInfo();
            transcationInfo.MarketCode = marketCode;
            transcationInfo.RecordNo = c.GetRecordNo();
            transcationInfo.ProdCode = c.GetReportCode();
            decimal lastPrice;
            if (decimal.TryParse(c.GetLastPrice().ToString(), out lastPrice))
                transcationInfo.LastPrice = lastPrice;
            decimal lastCount;
            if (decimal.TryParse(c.GetLastAmount().ToString(), out lastCount))
                transcationInfo.LastCount = lastCount;
            NewBondDirection direction;
            if (Enum.TryParse(c.GetSide(), out direction))
                transcationInfo.Direction = direction;
            DateTime dateTime = DateTime.MinValue;
            string[] validFormats = new string[] { "yyyyMMddHHmmss" };
            // The same date and 6-digit time join as in ToNewBondMarketOrder. A failed parse
            // leaves TransactDate unset.
            if (DateTime.TryParseExact(c.GetTransactDate() + c.GetTransactTime().PadLeft(6, '0'), validFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime))
                transcationInfo.TransactDate = dateTime;
            MDStreamType mdStreamType;
            if (Enum.TryParse(c.GetMDStreamID(), out mdStreamType))
                transcationInfo.StreamType = mdStreamType;
            transcationInfo.BidApplSeqNum = c.GetBidApplSeqNum();
            transcationInfo.OfferApplSeqNum = c.GetOfferApplSeqNum();
            transcationInfo.SettlePeriod = c.GetSettlPeriod();
            transcationInfo.SettleType = c.GetSettlType();
            transcationInfo.SecondaryOrderID = c.GetSecondaryOrderID();
            NewBondBidExecInstType bidExecInstType;
            if (Enum.TryParse(c.GetBidExecInstType().ToString(), out bidExecInstType))
                transcationInfo.BidExecInstType = bidExecInstType;
            decimal marginPrice;
            if (decimal.TryParse(c.GetMarginPrice().ToString(), out marginPrice))
                transcationInfo.MarginPrice = marginPrice;
            transcationInfo.ExecType = c.GetExecType();
            return transcationInfo;
        }

        /// <summary>
        /// Status is set to 1 only when a quote is returned. Otherwise only the product and market
        /// codes are filled and Status keeps its default. cacheOnly makes it call the cache getter
        /// instead of the live one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HkvcmSnap BuildHkvcmSnapshot(this IStockInfo c, bool cacheOnly = false)
        {
            var initInfo = c.GetInItInfo();
            string prodCode = initInfo.StockCode;
            string marketCode = MarketCatalog.MarketRegistry.GetInstrumentCode(initInfo.MarketType, initInfo.CodeType);
            HkvcmSnap hkvcm = new HkvcmSnap() { ProdCode = prodCode, MarketCode = marketCode };
            // The caller decides between cached and live data, and either source may return null.
            var stockQuote = cacheOnly ? c.GetHKVCMStockQuoteCache() : c.GetHKVCMStockQuote();
            if (stockQuote != null)
            {
                hkvcm.Status = 1;
                hkvcm.ReferencePrice = stockQuote.RefPrice;
                hkvcm.UpPrice = stockQuote.UpperPrice;
                hkvcm.StartTime = stockQuote.StartTime;
                hkvcm.EndTime = stockQuote.EndTime;
                hkvcm.DataTime = stockQuote.DataTime;
            }
            return hkvcm;
        }

        /// <summary>
        /// A hkcasStatus above 0 selects the source directly. A value of 0 or less, which includes
        /// the default of -1, probes both sources in turn.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HkcasSnap BuildHkcasSnapshot(this IStockInfo c, int hkcasStatus = -1)
        {
            var initInfo = c.GetInItInfo();
            string prodCode = initInfo.StockCode;
            string marketCode = MarketCatalog.MarketRegistry.GetInstrumentCode(initInfo.MarketType, initInfo.CodeType);
            HkcasSnap hkcas = new HkcasSnap() { ProdCode = prodCode, MarketCode = marketCode };
            if (hkcasStatus > 0)
            {
                // A value of 18 reads the CAS quote and sets Status 2, while 160 reads the POS
                // quote and sets Status 3. Any other positive value leaves Status at its default
                // with only the codes filled.
                if (hkcasStatus == 18)
                {
                    hkcas.Status = 2;
                    // In this explicit branch the quote is read without a RefPrice test. All of
                    // its fields are copied as they come.
                    var q = c.GetHKCASStockQuote();
                    hkcas.PopcPrice = q.IEP;
                    hkcas.SVol = q.IEV;
                    hkcas.ReferencePrice = q.RefPrice;
                    hkcas.UpPrice = q.UpperPrice;
                    hkcas.DownPrice = q.LowerPrice;
                    hkcas.Amount = q.OrderQuantity;
                    hkcas.OrdImbDirection = q.OrderyDirection;
                    hkcas.DataTime = q.DataTime;
                }
                else if (hkcasStatus == 160)
                {
                    hkcas.Status = 3;
                    var q = c.GetHKPOSStockQuote();
                    hkcas.ReferencePrice = q.RefPrice;
                    hkcas.OrdImbDirection = q.OrdImbDirection;
                    hkcas.DataTime = q.DataTime;
                    hkcas.Amount = q.Amount;
                    hkcas.PosUpperAskPrice = q.SaleUpPrice;
                    hkcas.PosLowAskPrice = q.SaleDownPrice;
                    hkcas.PosLowBidPrice = q.BuyDownPrice;
                    hkcas.PosUpperBidPrice = q.BuyUpPrice;
                }
            }
            else
            {
                // Probing order: the CAS quote wins when it is present with a positive RefPrice,
                // then the POS quote under the same test. Status 0 marks that neither qualified.
                var q = c.GetHKCASStockQuote();
                if (q != null && q.RefPrice > 0)
                {
                    hkcas.Status = 2;
                    hkcas.PopcPrice = q.IEP;
                    hkcas.SVol = q.IEV;
                    hkcas.ReferencePrice = q.RefPrice;
                    hkcas.UpPrice = q.UpperPrice;
                    hkcas.DownPrice = q.LowerPrice;
                    hkcas.Amount = q.OrderQuantity;
                    hkcas.OrdImbDirection = q.OrderyDirection;
                    hkcas.DataTime = q.DataTime;
                }
                else
                {
                    // Reached only when the CAS quote is missing or its RefPrice is 0 or less.
                    var q1 = c.GetHKPOSStockQuote();
                    if (q1 != null && q1.RefPrice > 0)
                    {
                        hkcas.Status = 3;
                        hkcas.ReferencePrice = q1.RefPrice;
                        hkcas.OrdImbDirection = q1.OrdImbDirection;
                        hkcas.DataTime = q1.DataTime;
                        hkcas.Amount = q1.Amount;
                        hkcas.PosUpperAskPrice = q1.SaleUpPrice;
                        hkcas.PosLowAskPrice = q1.SaleDownPrice;
                        hkcas.PosLowBidPrice = q1.BuyDownPrice;
                        hkcas.PosUpperBidPrice = q1.BuyUpPrice;
                    }
                    else
                        hkcas.Status = 0;
                }
            }
            return hkcas;
        }

        /// <summary>
        /// Same as BuildHkvcmSnapshot, but for the real-time interface. The market code comes from
        /// GetExchangeCode with the market type only, not from the instrument-level code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HkvcmSnap BuildHkvcmRealTimeSnapshot(this IStockRealTimeInfo c)
        {
            string prodCode = c.StockCode;
            string marketCode = MarketCatalog.MarketRegistry.GetExchangeCode(c.MarketType);
            HkvcmSnap hkvcm = new HkvcmSnap() { ProdCode = prodCode, MarketCode = marketCode };
            var stockQuote = c.GetHKVCMStockQuote();
            if (stockQuote != null)
            {
                hkvcm.Status = 1;
                hkvcm.ReferencePrice = stockQuote.RefPrice;
                hkvcm.UpPrice = stockQuote.UpperPrice;
                hkvcm.StartTime = stockQuote.StartTime;
                hkvcm.EndTime = stockQuote.EndTime;
                hkvcm.DataTime = stockQuote.DataTime;
            }
            return hkvcm;
        }

        /// <summary>
        /// Same probing order and status values as BuildHkcasSnapshot, with the market code taken
        /// at exchange level. From the POS quote it copies only the upper ask and the lower bid
        /// bounds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HkcasSnap BuildHkcasRealTimeSnapshot(this IStockRealTimeInfo c)
        {
            string prodCode = c.StockCode;
            string marketCode = MarketCatalog.MarketRegistry.GetExchangeCode(c.MarketType);
            HkcasSnap hkcas = new HkcasSnap() { ProdCode = prodCode, MarketCode = marketCode };
            // The CAS quote is tested by its RefPrice alone, with no separate null check.
            var q = c.GetHKCASStockQuote();
            if (q.RefPrice > 0)
            {
                hkcas.Status = 2;
                hkcas.PopcPrice = q.IEP;
                hkcas.SVol = q.IEV;
                hkcas.ReferencePrice = q.RefPrice;
                hkcas.UpPrice = q.UpperPrice;
                hkcas.DownPrice = q.LowerPrice;
                hkcas.Amount = q.OrderQuantity;
                hkcas.OrdImbDirection = q.OrderyDirection;
                hkcas.DataTime = q.DataTime;
            }
            else
            {
                var q1 =c.GetHKPOSStockQuote();
                if (q1.RefPrice > 0)
                {
                    hkcas.Status = 3;
                    hkcas.ReferencePrice = q1.RefPrice;
                    hkcas.OrdImbDirection = q1.OrdImbDirection;
                    hkcas.DataTime = q1.DataTime;
                    hkcas.Amount = q1.Amount;
                    hkcas.PosUpperAskPrice = q1.SaleUpPrice;
                    hkcas.PosLowBidPrice = q1.BuyDownPrice;
                }
                else
                    hkcas.Status = 0;
            }
            return hkcas;
        }
    }
}
