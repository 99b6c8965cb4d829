/*
 * Converts SDK IRecord messages into the program's quote model objects: quote snapshots, candles,
 * ticks, market and server metadata, subscription replies, notices, pre/post-market and auction
 * data. Integer price fields are divided by a per-market price scale taken from the MarketInfo
 * attached to a snapshot and rounded to a per-market precision. In many fields the marker value
 * Int32.MaxValue - 4369 is kept as is instead of being scaled. ParseToProduct is the central path:
 * it looks up or creates a QuoteSnapshot in the static QuoteDataStore, calls UpdateMarketInfo so
 * that scale and precision are known, then fills fields in stages that stop early depending on
 * ParseToProductMode. ParseToTick, ParseToCandle and the pre/post and auction parsers reuse the
 * scale, precision and lot size already stored on a snapshot. QuoteDataStore and SdkAdapter are
 * static and must be assigned before any method that reads them is called.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Alnonex.H5.SDK;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.Common.Models.Quote.Model;
using QUABERIX.QuoteAdapter.QuoteCommon;

namespace QUABERIX.QuoteAdapter.H5SdkImpl.Common
{
    /// <summary>
    /// Static extension methods over IRecord and QuoteSnapshot; fields are read by numeric item id
    /// with GetItem(id) and index 0, and nested lists through GetGroup(id) and GetRecord(i).
    /// </summary>
    public static class IRecordParseHelper
    {
        /// <summary>
        /// 默认的价格比例 1000
        /// </summary>
        public const int DefaultPriceScale = 1000;

        /// <summary>
        /// 默认的百分比 100
        /// </summary>
        public const int DefaultPercentageScale = 100;

        /// <summary>
        /// 默认的精度 2
        /// </summary>
        public const int DefaultPrecision = 2;

        /// <summary>
        ///行情快照，这个是解析公共数据快照用，所以带静态字段
        /// </summary>
        internal static QuoteData QuoteDataStore;
        /// <summary>
        /// Shared by all callers: QuoteDataStore supplies stored snapshots, market snaps and market
        /// info to the parsers, and SdkAdapter is used by MakeupSnapShot to request extra contract
        /// fields. Both are static and unset until assigned, so a parse that reaches either one
        /// first throws NullReferenceException.
        /// </summary>
        internal static SdkQuoteAdapter SdkAdapter;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static QuoteSnapshot ParseFutureSnap(this IRecord record, bool simpleData = false)
        {
            return null;
        }

        /// <summary>
        /// 解析快照到行情类
        /// </summary>
        /// <param name="record"></param>
        /// <param name="mode">快照类型</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static QuoteSnapshot ParseToProduct(this IRecord record, ParseToProductMode mode = ParseToProductMode.AllData)
        {
            // Product code (item 48) and market code (item 167) together key the snapshot in
            // QuoteDataStore; UpdateOptionProduct, ParseToPrePostSnapshot and the auction parsers
            // read the same pair first.
            string sCode = record.GetItem(48).GetString(0); // 产品代码
            string marketCode = record.GetItem(167).GetString(0);

            //如果本地已经存在记录就直接使用，否则新建
            QuoteSnapshot snapshot = QuoteDataStore.GetQuoteSnapshot(marketCode, sCode);
            // A stored snapshot is updated in place, so any field this method does not set on the
            // current path keeps its earlier value; only a new snapshot starts from defaults.
            if (snapshot == null)
            {
                // A new snapshot starts with code, market code and the record name; the name may
                // be replaced further down in the modes that go past SimpleData.
                snapshot = new QuoteSnapshot
                {
                    ProdCode = sCode,
                    MarketCode = marketCode,
                    Name = record.GetItem(55).GetString(0),
                };
                // Contract extras are requested, and the snapshot is attached to its market's
                // ProductGrp, only for a new snapshot in AllData mode; in other modes a new
                // snapshot is not attached here.
                if (mode == ParseToProductMode.AllData)
                {
                    MakeupSnapShot(record, snapshot);
                    MarketSnap marketSnap = QuoteDataStore.GetMarketSnap(marketCode);
                    // When the market snap is missing or has no ProductGrp, a fresh MarketSnap
                    // holding only MicAbbr and this one product is stored under marketCode through
                    // AddOrUpdateMarketSnap, which takes the place of any existing entry for that
                    // key.
                    if (marketSnap != null && marketSnap.ProductGrp != null)
                    {
                        marketSnap.ProductGrp.Add(snapshot);
                    }
                    else
                    {
                        MarketSnap marketSnap1 = new MarketSnap();
                        marketSnap1.MicAbbr = marketCode;
                        marketSnap1.ProductGrp = new ConcurrentBag<QuoteSnapshot>();
                        marketSnap1.ProductGrp.Add(snapshot);
                        QuoteDataStore.AddOrUpdateMarketSnap(marketCode, marketSnap1);
                    }
                }
            }
            // Maps the key ProdCode + "." + Mic to the market code in the store; this runs on
            // every call, including for snapshots found in the store.
            QuoteDataStore.UpdateTypeCode(snapshot.ProdCode + "." + snapshot.Mic, marketCode);
            // Must run before the scale lookups: it attaches MarketInfo when it is absent, and
            // without MarketInfo priceScale and precision fall back to 1000 and 2.
            UpdateMarketInfo(snapshot);
            
            // The five-minute change percent is sent in hundredths, so raw 125 becomes 1.25.
            snapshot.ChangePctMin5 = Convert.ToDecimal((int)record.GetItem(47).GetInt32(0)) / DefaultPercentageScale;
            // SimpleData stops here with identity, MarketInfo and ChangePctMin5 set. RankingData
            // and PriceVolumeData stop at later checkpoints, and AllData runs to the end.
            if (mode == ParseToProductMode.SimpleData)
            {
                return snapshot;
            }
            bool isFutureOrOptionData = MarketCodeConstant.IsFutureOrOptionData(snapshot.Mic);

            bool isCCIFutures = MarketCodeConstant.IsCCIFutures(snapshot.Mic);
            bool isOptionData = MarketCodeConstant.IsOptionData(snapshot.Mic);
            // Decides whether the 52-week range, EPS/BPS, bid/offer totals and after-market fields
            // are read later.
            bool isForeignExchange = snapshot.Mic == "FXCFES" || snapshot.Mic == "CJFX" || MarketCodeConstant.IsHKData(snapshot.Mic) || MarketCodeConstant.IsUSAMarket(snapshot.Mic);
            // True only for Mic CFFEX; it gates the greeks and the implied-volatility groups
            // further down.
            bool isHKVCM = snapshot.Mic == "CFFEX";

            // When true (Mic SHFE or CFFEX), totals, depth, change fields and in/out volumes are
            // all skipped, so those properties keep their prior values.
            bool isFXSWAP = snapshot.Mic == "SHFE" || snapshot.Mic == "CFFEX";
            bool isFXCFES = MarketCodeConstant.IsFXCFES(snapshot.Mic);
            bool isCJFX = MarketCodeConstant.IsCJFX(snapshot.Mic);
            bool isBONDCFES = MarketCodeConstant.IsBONDCFES(snapshot.Mic);
            bool isMMCFES = MarketCodeConstant.IsMMCFES(snapshot.Mic);
            bool isBondFwdContract = MarketCodeConstant.IsBondFwdContract(snapshot.MarketCode);
            bool isBondFwdForSpecial = MarketCodeConstant.IsBondFwdForSpecial(snapshot.MarketCode);
            // A MarketInfo that reports PriceScale 0 is corrected to 1000 further down, before any
            // division uses it.
            int priceScale = snapshot.MarketInfo == null ? DefaultPriceScale : snapshot.MarketInfo.PriceScale;
            int precision;
            // The money factor is applied only to TotalBalance and LastTotalBalance of the
            // best-price entries, in the FX and bond branch.
            decimal factor = GetMoneyTransFactor(snapshot.MarketCode);

            // For FXCFES and CJFX the tick size from item 20112 is stored and used directly as the
            // number of decimal places, except for the two swap market codes, which are fixed at
            // 6. Bond and money markets use 4; all others use MarketInfo precision or 2.
            if (isFXCFES || isCJFX)
            {
                snapshot.TickSize = (int)record.GetItem(20112).GetInt32(0);
                if (marketCode == "SXDCSWAPDDB" || marketCode == "SXDBOFFERDDB")
                {
                    precision = 6;
                }
                else
                {
                    precision = snapshot.TickSize;
                }
            }
            else if (isBONDCFES || isMMCFES)
            {
                precision = 4;
            }
            else
            {
                precision = snapshot.MarketInfo == null ? 2 : snapshot.MarketInfo.PricePrecision;
            }

            // Stored as the decimal text of the 64-bit extension marker; it is parsed back to a
            // long further down, and in FixSpecialMarketSnap, to test flag bits.
            snapshot.SpecialMarker = record.GetItem(20100).GetInt64(0).ToString();//扩展市场类型
            snapshot.NameExt = record.GetItem(55249).GetString(0);

            string sname = record.GetItem(55).GetString(0);
            // For bond markets other than forward contracts, the contract name from item 166 wins
            // when present, and for the special forward set it is used even when empty.
            // DataDescription defaults to the product code and is replaced by item 168 only when
            // that item exists in the record.
            if (isBONDCFES && !isBondFwdContract)
            {
                string contractName = record.GetItem(166).GetString(0);
                if (isBondFwdForSpecial)
                {
                    snapshot.Name = contractName;
                }
                else if (!string.IsNullOrEmpty(contractName))
                {
                    snapshot.Name = contractName;
                }
                else
                {
                    snapshot.Name = sname;
                }
                snapshot.DataDescription = snapshot.ProdCode;
                if (record.IsExist(168))//特殊品种描述
                {
                    snapshot.DataDescription = record.GetItem(168).GetString(0);
                }
            }
            else if ("SSE" == snapshot.MarketCode)
            {
                if (!string.IsNullOrEmpty(sname))
                {
                    snapshot.Name = sname;
                }
                if (!string.IsNullOrEmpty(snapshot.Name))
                {
                    snapshot.Name = snapshot.Name.Replace("元大上証50", "SSE 50");
                }
            }
            else if ("CCFX_GRAIN" == snapshot.MarketCode)
            {
                // CCFX_GRAIN prefers item 166 as the name and falls back to item 55 even when that
                // is empty.
                string name = record.GetItem(166).GetString(0);
                if (!string.IsNullOrEmpty(name))
                {
                    snapshot.Name = name;
                }
                else
                {
                    snapshot.Name = sname;
                }
            }
            else if (!string.IsNullOrEmpty(sname))
            {
                // All other markets take item 55 only when it is non-empty, so a blank record name
                // never erases an existing name.
                snapshot.Name = sname;
            }

            // NEEQ products override any name chosen above with the extended name from item 55249
            // when that name is non-empty.
            if (MarketCodeConstant.IsNEEQ(marketCode) && !string.IsNullOrEmpty(snapshot.NameExt))
            {
                snapshot.Name = snapshot.NameExt;
            }

            long extMark;
            // A marker that does not parse leaves extMark at 0, so the flag test that follows
            // fails.
            long.TryParse(snapshot.SpecialMarker, out extMark);
            // For NEEQ products whose marker has this flag bit set, a tilde is appended to the
            // name chosen above.
            if (MarketCodeConstant.IsNEEQ(marketCode) && (extMark & 2251799813685248L) != 0)
            {
                snapshot.Name += "~";
            }
            // Only CJFX reads the extended data name from item 172.
            if (isCJFX)
            {
                snapshot.DataNameExt = record.GetItem(172).GetString(0);
            }

            // Interest days and contract unit are stored as sent, without scaling.
            snapshot.InterestDays = Convert.ToInt32(record.GetItem(183).GetInt32(0)); // 计息天数
            snapshot.ContractUnit = Convert.ToInt32(record.GetItem(20104).GetInt32(0));
            snapshot.SharesPerHand = Convert.ToInt32(record.GetItem(72).GetInt32(0));

            // A lot size of 0 is stored as 1, so later divisions by SharesPerHand cannot divide by
            // zero.
            if (snapshot.SharesPerHand == 0)
            {
                snapshot.SharesPerHand = 1;
            }

            // Covers a MarketInfo that reports PriceScale 0; precision gets no similar fallback.
            if (priceScale == 0)
            {
                priceScale = DefaultPriceScale;
            }

            // Volumes are converted to lots only outside futures, options and HK data; for those
            // the divisor is 1, so raw share counts pass through. For example, 12345 shares with a
            // lot of 100 give TotalAmount 123.
            int sharesPerHand = isFutureOrOptionData || MarketCodeConstant.IsHKData(snapshot.Mic) ? 1 : snapshot.SharesPerHand;

            if (sharesPerHand == 0)
            {
                sharesPerHand = 1;
            }

            // Yesterday's business price keeps the marker Int32.MaxValue - 4369 unchanged; any
            // other value becomes raw / priceScale rounded half away from zero, so 6525 with scale
            // 1000 and precision 2 gives 6.53.
            long businessFinalPriceValue = (long)record.GetItem(149).GetInt64(0);
            snapshot.BusinessFinalPrice = businessFinalPriceValue == Int32.MaxValue - 4369 ? businessFinalPriceValue : Math.Round(Convert.ToDecimal(businessFinalPriceValue) / priceScale, precision, MidpointRounding.AwayFromZero); // 产品昨收
            // The same rule is applied after conversion: the decimal is compared with the marker,
            // and only a non-marker value is scaled and rounded.
            snapshot.SpecialClosePrice = Convert.ToDecimal((long)record.GetItem(171).GetInt64(0));
            if (snapshot.SpecialClosePrice != Int32.MaxValue - 4369)
            {
                snapshot.SpecialClosePrice = Math.Round(snapshot.SpecialClosePrice / priceScale, precision, MidpointRounding.AwayFromZero);
            }
            // The last close date is copied unscaled.
            snapshot.BusinessLastClosedate = Convert.ToInt32(record.GetItem(148).GetInt32(0));

            //无效值为2147479278
            long lastestPrice = (long)record.GetItem(31).GetInt64(0);
            // Only FXCFES takes DataDescription from item 20032 when that is non-empty (else the
            // product code) and reads volatility, option fee rate and type, portfolio type and
            // rest-start date. Volatility and fee rate are scaled and rounded like prices.
            if (isFXCFES)
            {
                snapshot.DataDescription = snapshot.ProdCode;
                string cfesDataDescription = record.GetItem(20032).GetString(0);
                if (!string.IsNullOrEmpty(cfesDataDescription))
                {
                    snapshot.DataDescription = cfesDataDescription;
                }
                // In every branch the last price keeps the marker unscaled; any other value
                // becomes raw / priceScale rounded to precision.
                if (lastestPrice != Int32.MaxValue - 4369)
                {
                    snapshot.LastPrice = Math.Round(Convert.ToDecimal(lastestPrice) / priceScale, precision, MidpointRounding.AwayFromZero); // 最新价
                }
                else
                {
                    snapshot.LastPrice = lastestPrice; // 最新价
                }

                long Volatility = (long)record.GetItem(162).GetInt64(0);
                snapshot.Volatility = Math.Round(Convert.ToDecimal(Volatility) / priceScale, precision, MidpointRounding.AwayFromZero);

                long OptionFeeRate = (long)record.GetItem(163).GetInt64(0);
                snapshot.OptionFeeRate = Math.Round(Convert.ToDecimal(OptionFeeRate) / priceScale, precision, MidpointRounding.AwayFromZero);
                snapshot.OptionFeeType = record.GetItem(164).GetString(0);
                snapshot.OptionPortfolioType = record.GetItem(165).GetString(0);

                snapshot.StartRestDate = Convert.ToInt32(record.GetItem(157).GetInt32(0));
            }
            else if (lastestPrice == Int32.MaxValue - 4369)
            {
                snapshot.LastPrice = lastestPrice; // 最新价
            }
            else
            {
                snapshot.LastPrice = Math.Round(Convert.ToDecimal(lastestPrice) / priceScale, precision, MidpointRounding.AwayFromZero); // 最新价
            }
            // Trading-status letters are mapped onto the TradeStatus enum, with several codes
            // sharing one state. Any code not listed, including an empty string, leaves the
            // snapshot's previous TradeStatus unchanged.
            string tradestatus = record.GetItem(10135).GetString(0);
            switch (tradestatus)
            {
                case "RR"://融资预约交易
                    snapshot.TradeStatus = TradeStatus.PreTrade;
                    break;
                case "RI"://融资盘中交易
                    snapshot.TradeStatus = TradeStatus.Trade;
                    break;
                case "RH"://融资公告撮合
                    snapshot.TradeStatus = TradeStatus.PosTrade;
                    break;
                case "RF"://融资停牌
                    snapshot.TradeStatus = TradeStatus.Suspend;
                    break;
                case "HR"://港股融资预约交易
                    snapshot.TradeStatus = TradeStatus.PreTrade;
                    break;
                case "SI"://做市预约交易
                    snapshot.TradeStatus = TradeStatus.PreTrade;
                    break;
                case "HN"://港股融资公告撮合
                    snapshot.TradeStatus = TradeStatus.PosTrade;
                    break;
                case "HF"://港股融资停牌
                    snapshot.TradeStatus = TradeStatus.Suspend;
                    break;
                case "SA"://做市开市
                    snapshot.TradeStatus = TradeStatus.Start;
                    break;
                case "MA"://做市集合竞价
                    snapshot.TradeStatus = TradeStatus.CollectBid;
                    break;
                case "MM"://做市连续交易
                    snapshot.TradeStatus = TradeStatus.Trade;
                    break;
                case "HA"://港股做市开市
                    snapshot.TradeStatus = TradeStatus.Start;
                    break;
                case "HM"://港股做市连续交易
                    snapshot.TradeStatus = TradeStatus.Trade;
                    break;
                // These four codes have no inline label; they map to CollectBid, PreTrade, PCALL
                // and EndTrade in that order.
                case "XA":
                    snapshot.TradeStatus = TradeStatus.CollectBid;
                    break;
                case "XB":
                    snapshot.TradeStatus = TradeStatus.PreTrade;
                    break;
                case "XP":
                    snapshot.TradeStatus = TradeStatus.PCALL;
                    break;
                case "XC":
                    snapshot.TradeStatus = TradeStatus.EndTrade;
                    break;
                default:
                    break;
            }


            // Settlement and previous settlement are read only for futures, options and CCI
            // futures, as 32-bit values. Scaling, formatting with "f" + precision and parsing back
            // trims them to precision decimals.
            if (isFutureOrOptionData || isCCIFutures)
            {
                snapshot.SettlementPrice = Convert.ToDecimal((Convert.ToDecimal((int)record.GetItem(27).GetInt32(0)) / priceScale).ToString("f" + precision));
                snapshot.PreSettlementPrice = Convert.ToDecimal((Convert.ToDecimal((int)record.GetItem(28).GetInt32(0)) / priceScale).ToString("f" + precision));
            }
            // PreClose is read for every market type through the same scale-format-parse round
            // trip; raw 10512 with scale 1000 and precision 2 gives 10.51.
            snapshot.PreClose = Convert.ToDecimal((Convert.ToDecimal((long)record.GetItem(140).GetInt64(0)) / priceScale).ToString("f" + precision));
            if (!isFXSWAP)
            {
                decimal totalAmount = Convert.ToDecimal((long)record.GetItem(387).GetInt64(0));
                // Bond markets use the volume item 387 as the balance, while other markets read
                // the balance from item 8504. OriginalTotalAmount keeps the unscaled share volume.
                snapshot.TotalBalance = isBONDCFES ? totalAmount : Convert.ToDecimal((long)record.GetItem(8504).GetInt64(0));
                snapshot.TotalAmount = Math.Round(totalAmount / (decimal)sharesPerHand, MidpointRounding.AwayFromZero); // 总额
                snapshot.OriginalTotalAmount = totalAmount;
                // Open interest is read only for futures and options.
                if (isFutureOrOptionData)
                {
                    snapshot.Position = Convert.ToInt64((long)record.GetItem(95).GetInt64(0));
                }
                // Group 10068 fills BidInfos and sets BuyPrice/BuySize from its first level; group
                // 10069 fills OfferInfos and SellPrice/SellSize. The level number No follows the
                // record index, starting at 0.
                IGroup contractGroup = record.GetGroup(10068);
                IGroup buyGroup = record.GetGroup(10069);
                List<BidOfferInfo> askInfos = new List<BidOfferInfo>();
                List<BidOfferInfo> offerInfos = new List<BidOfferInfo>();
                if (contractGroup != null)
                {
                    IRecord contractRecord = null;
                    for (int i = 0; i < contractGroup.RecordCount; i++)
                    {
                        BidOfferInfo info = new BidOfferInfo();
                        info.No = i;
                        contractRecord = contractGroup.GetRecord(i);
                        info.AmountShares = (long)contractRecord.GetItem(39).GetInt64(0);
                        // Level volume is shares / sharesPerHand rounded half away from zero,
                        // while AmountShares keeps the raw share count.
                        info.Amount = (long)Math.Round(Convert.ToDecimal((long)contractRecord.GetItem(39).GetInt64(0)) / sharesPerHand, MidpointRounding.AwayFromZero);
                        info.Price = Convert.ToDecimal((Convert.ToDecimal((long)contractRecord.GetItem(20067).GetInt64(0)) / priceScale).ToString("f" + precision));
                        info.EntrustCount = contractRecord.GetItem(10067).GetInt32(0);
                        IGroup entrustAmountListGrop = contractRecord.GetGroup(73);
                        if (entrustAmountListGrop != null)
                            for (int j = 0; j < entrustAmountListGrop.RecordCount; j++)
                            {
                                // Per-order volumes use unsigned integer division, which
                                // truncates: 250 shares with a lot of 100 give 2, whereas the
                                // level Amount for the same 250 rounds to 3.
                                info.EntrustAmount.Add(entrustAmountListGrop.GetRecord(j).GetItem(38).GetInt32(0) / (uint)sharesPerHand);
                            }
                        askInfos.Add(info);
                    }
                }
                if (buyGroup != null)
                {
                    IRecord buyRecord = null;
                    for (int i = 0; i < buyGroup.RecordCount; i++)
                    {
                        BidOfferInfo info = new BidOfferInfo();
                        info.No = i;
                        buyRecord = buyGroup.GetRecord(i);
                        info.AmountShares = (long)buyRecord.GetItem(39).GetInt64(0);
                        info.Amount = (long)Math.Round(Convert.ToDecimal((long)buyRecord.GetItem(39).GetInt64(0)) / sharesPerHand, MidpointRounding.AwayFromZero);
                        info.Price = Convert.ToDecimal((Convert.ToDecimal((long)buyRecord.GetItem(20067).GetInt64(0)) / priceScale).ToString("f" + precision));
                        info.EntrustCount = buyRecord.GetItem(10067).GetInt32(0);
                        IGroup entrustAmountListGrop = buyRecord.GetGroup(73);
                        if (entrustAmountListGrop != null)
                            for (int j = 0; j < entrustAmountListGrop.RecordCount; j++)
                            {
                                info.EntrustAmount.Add(entrustAmountListGrop.GetRecord(j).GetItem(38).GetInt32(0) / (uint)sharesPerHand);
                            }
                        offerInfos.Add(info);
                    }
                }
                // Both lists are assigned even when a group is absent, so a missing side becomes
                // an empty list; the best price and size for that side then keep their previous
                // values.
                snapshot.BidInfos = askInfos;
                snapshot.OfferInfos = offerInfos;
                if (askInfos?.Count > 0)
                {
                    snapshot.BuyPrice = askInfos[0].Price;
                    snapshot.BuySize = askInfos[0].Amount;
                }
                if (offerInfos?.Count > 0)
                {
                    snapshot.SellPrice = offerInfos[0].Price;
                    snapshot.SellSize = offerInfos[0].Amount;
                }
            }
            // Raw time stamp; it supplies the HHmmssfff part of DataTime further down.
            snapshot.TimeStamp = Convert.ToInt64(record.GetItem(10178).GetInt64(0)); // 数据的时间戳
            // The trading phase code from item 20113 is read here only for option data;
            // UpdateOptionProduct also sets it.
            if (isOptionData)
            {
                snapshot.Tradingphasecode = record.GetItem(20113).GetString(0);
            }
            //市场日期
            snapshot.MarketDate = (int)record.GetItem(230).GetInt32(0);
            // A zero market date falls back to MarketInfo.MarketDate only for option data and for
            // the Mic prefixes listed, and only when MarketInfo is attached; otherwise it stays 0.
            if (snapshot.MarketDate == 0)
            {
                if (snapshot.Mic.StartsWith("CFFEX") ||
                    snapshot.Mic.StartsWith("SHFE") ||
                    snapshot.Mic.StartsWith("CCFX") ||
                    MarketCodeConstant.IsOptionData(snapshot.Mic) ||
                    snapshot.Mic.StartsWith("CME") ||
                    snapshot.Mic.StartsWith("ICEFE") ||
                    snapshot.Mic.StartsWith("LME") ||
                    snapshot.Mic.StartsWith("HKEX"))
                {
                    if (snapshot.MarketInfo != null)
                    {
                        snapshot.MarketDate = snapshot.MarketInfo.MarketDate;
                    }
                }
            }

            string[] formats = { "yyyyMMddHHmmssfff" };
            // Captures the sub-second ticks of the DataTime held before this parse; the value is
            // used only by the CJFX adjustment after DataTime is replaced.
            var microsecond = snapshot.DataTime.Ticks % TimeSpan.TicksPerSecond;
            var md = snapshot.MarketDate;
            DateTime marketTime;

            // The market date plus the time stamp padded to nine digits forms yyyyMMddHHmmssfff,
            // so a time of 93015250 contributes 093015250, i.e. 09:30:15.250. If that fails, the
            // time stamp alone is tried against the same 17-character format, which succeeds only
            // when it already carries a full date. If both fail, DataTime becomes
            // DateTime.MinValue.
            if (DateTime.TryParseExact(md.ToString() + snapshot.TimeStamp.ToString().PadLeft(9, '0')
                                       , formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out marketTime))
            {
                snapshot.DataTime = marketTime;
            }
            else if (DateTime.TryParseExact(snapshot.TimeStamp.ToString().PadLeft(9, '0')
                                     , formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out marketTime))
            {
                snapshot.DataTime = marketTime;
            }
            else
            {
                snapshot.DataTime = DateTime.MinValue;
            }

            // For CJFX, a parsed time with zero milliseconds gets the earlier value's sub-second
            // ticks plus one tick added, so the result is always strictly later than the parsed
            // instant.
            if (isCJFX && snapshot.DataTime != DateTime.MinValue)
            {
                if (snapshot.DataTime.Millisecond == 0)
                {
                    snapshot.DataTime = snapshot.DataTime.AddTicks(microsecond + 1);
                }
            }
            // TradeMinutes is the last field set for RankingData, which returns next.
            snapshot.TradeMinutes = Convert.ToInt32(record.GetItem(20059).GetInt32(0));
            if (mode == ParseToProductMode.RankingData)
            {
                return snapshot;
            }
            // ChangeBasePrice for futures, options and CCI futures is previous settlement, or
            // PreClose when that is 0; FXCFES and bond markets use BusinessFinalPrice; all others
            // use PreClose. Futures and options also get AmountDelta from item 123.
            if (isFutureOrOptionData || isCCIFutures)
            {
                snapshot.AmountDelta = Convert.ToInt64((long)record.GetItem(123).GetInt64(0));
                snapshot.ChangeBasePrice = 0 == snapshot.PreSettlementPrice ? snapshot.PreClose : snapshot.PreSettlementPrice; // 现货用前收计算期货用昨日结算
            }
            else if (isFXCFES || isBONDCFES)
            {
                snapshot.ChangeBasePrice = snapshot.BusinessFinalPrice;
            }
            else
            {
                snapshot.ChangeBasePrice = snapshot.PreClose;
            }

            if (!isFXSWAP)
            {
                // Change is price-scaled. ChangePct, EntrustRate and Amplitude are in hundredths
                // (raw 250 gives 2.5), while VolRatio is divided by priceScale rather than 100.
                // The FX and bond branch further down may overwrite Change and ChangePct.
                snapshot.Change = Convert.ToDecimal((long)record.GetItem(20037).GetInt64(0)) / priceScale;
                snapshot.ChangePct = Convert.ToDecimal((int)record.GetItem(20038).GetInt32(0)) / DefaultPercentageScale;
                snapshot.EntrustRate = Convert.ToDecimal((int)record.GetItem(99).GetInt32(0)) / DefaultPercentageScale;
                snapshot.VolRatio = Convert.ToDecimal(record.GetItem(34).GetInt32(0)) / priceScale;
                snapshot.Amplitude = Convert.ToDecimal(record.GetItem(46).GetInt32(0)) / DefaultPercentageScale;
            }

            // PriceVolumeData stops after the change fields.
            if (mode == ParseToProductMode.PriceVolumeData)
            {
                return snapshot;
            }

            // ClosePrice, and open/high/low for markets outside the FX and bond set, are divided
            // by priceScale without rounding, so they can carry more decimals than precision.
            snapshot.ClosePrice = Convert.ToDecimal((long)record.GetItem(10204).GetInt64(0)) / priceScale;

            decimal openPrice = Convert.ToDecimal((long)record.GetItem(10018).GetInt64(0));
            decimal highPrice = Convert.ToDecimal((long)record.GetItem(332).GetInt64(0));
            decimal lowPrice = Convert.ToDecimal((long)record.GetItem(333).GetInt64(0));
            // For FXCFES, CJFX, bond and money markets the marker is kept instead of being scaled;
            // other markets scale it like any other price.
            if (isFXCFES || isCJFX || isBONDCFES || isMMCFES)
            {
                snapshot.OpenPrice = openPrice == Int32.MaxValue - 4369 ? Int32.MaxValue - 4369 : openPrice / priceScale;
                snapshot.HighPrice = highPrice == Int32.MaxValue - 4369 ? Int32.MaxValue - 4369 : highPrice / priceScale;
                snapshot.LowPrice = lowPrice == Int32.MaxValue - 4369 ? Int32.MaxValue - 4369 : lowPrice / priceScale;
            }
            else
            {
                snapshot.OpenPrice = openPrice / priceScale;     // 开盘价 
                snapshot.HighPrice = highPrice / priceScale;     // 最高价 
                snapshot.LowPrice = lowPrice / priceScale;       // 最低价 
            }
            // The deal count from item 8503 is copied for all markets.
            snapshot.BusinessCount = record.GetItem(8503).GetInt32(0);
            if (!isFXSWAP)
            {
                // Current, in and out volumes keep their raw share values in the Original*
                // properties and are divided by sharesPerHand without rounding, as is the entrust
                // difference. Limit-up and limit-down prices use the scale-format-parse round
                // trip.
                decimal currentAmount = Convert.ToDecimal(record.GetItem(30).GetInt64(0));
                snapshot.OriginalCurrentAmount = currentAmount;
                snapshot.CurrentAmount = currentAmount / sharesPerHand;

                snapshot.EntrustDiff = Convert.ToDecimal((long)record.GetItem(101).GetInt64(0)) / sharesPerHand;

                snapshot.UpPrice = Convert.ToDecimal((Convert.ToDecimal((long)record.GetItem(20028).GetInt64(0)) / priceScale).ToString("f" + precision));
                snapshot.DownPrice = Convert.ToDecimal((Convert.ToDecimal((long)record.GetItem(20029).GetInt64(0)) / priceScale).ToString("f" + precision));

                decimal inAmount = Convert.ToDecimal(record.GetItem(20033).GetInt64(0));
                snapshot.OriginalInAmount = inAmount;
                snapshot.InAmount = inAmount / sharesPerHand;

                decimal outAmount = Convert.ToDecimal(record.GetItem(20034).GetInt64(0));
                snapshot.OriginalOutAmount = outAmount;
                snapshot.OutAmount = outAmount / sharesPerHand;
            }

            // priceScale goes through UInt32.Parse of its text, so the divisor is the same number
            // as an unsigned value; a negative scale would make the parse throw.
            snapshot.AvgPrice = Convert.ToDecimal((Convert.ToDecimal((long)record.GetItem(49).GetInt64(0)) / UInt32.Parse(priceScale.ToString())).ToString("f" + precision));   // 均价 
            snapshot.WAvgPrice = Convert.ToDecimal((Convert.ToDecimal((long)record.GetItem(50).GetInt64(0)) / UInt32.Parse(priceScale.ToString())).ToString("f" + precision));

            #region 深证基金的净值字段精度不同
            // factorFor10w is 100 for SZ fund data and 1 otherwise, and it divides only
            // NationDebetRatio and IOPV. For example, raw 123456 with scale 1000 gives IOPV 1.23
            // instead of 123.46.
            int factorFor10w = 1;
            if (MarketCodeConstant.IsSZFundData(snapshot.MarketCode))
            {
                factorFor10w = 100;
            }
            #endregion

            snapshot.NationDebetRatio = Convert.ToDecimal((Convert.ToDecimal(record.GetItem(90).GetInt32(0)) / UInt32.Parse(priceScale.ToString()) / factorFor10w).ToString("f" + precision));   // 国债利差


            // Share counts and market values are stored raw; turnover is in hundredths; PE, TTM
            // PE, PB and the bond metrics are divided by priceScale.
            snapshot.CirculationShares = Convert.ToDecimal(record.GetItem(110).GetInt64(0));

            snapshot.TotalShares = Convert.ToDecimal(record.GetItem(20063).GetInt64(0));
            snapshot.MarketValue = Convert.ToDecimal(record.GetItem(91).GetInt64(0));
            snapshot.CirculationValue = Convert.ToDecimal(record.GetItem(111).GetInt64(0));
            snapshot.TurnoverRatio = Convert.ToDecimal(record.GetItem(97).GetInt32(0)) / DefaultPercentageScale;
            snapshot.PE = Convert.ToDecimal(Convert.ToDecimal((int)record.GetItem(20064).GetInt32(0)) / priceScale);
            snapshot.TTMPE = Convert.ToDecimal(Convert.ToDecimal((int)record.GetItem(55271).GetInt32(0)) / priceScale);

            snapshot.PB = Convert.ToDecimal((int)record.GetItem(45).GetInt32(0)) / priceScale;
            snapshot.BasicPoint = Convert.ToDecimal((int)record.GetItem(154).GetInt64(0)) / priceScale; // 基点 
            snapshot.ModifiedDuration = Convert.ToDecimal((int)record.GetItem(202).GetInt64(0)) / priceScale; // 修正久期
            snapshot.ModifiedConvexity = Convert.ToDecimal((int)record.GetItem(203).GetInt64(0)) / priceScale; // 修正凸性
            snapshot.MatureRate = Convert.ToDecimal((int)record.GetItem(205).GetInt64(0)) / priceScale;

            // Only group 1009 is read: its records overwrite RiseFallLeaders.RiseLeaders by index,
            // extra records are appended, and surplus old entries are then removed from the end,
            // so the list ends with exactly RecordCount items. An absent or empty group leaves the
            // list untouched.
            IGroup riseGroup = record.GetGroup(1010);
            IGroup fallGroup = record.GetGroup(1009);

            if (fallGroup != null && fallGroup.RecordCount > 0)
            {
                for (int i = 0; i < fallGroup.RecordCount; i++)
                {
                    QuoteSnapshot snap = new QuoteSnapshot();
                    IRecord subRecord = fallGroup.GetRecord(i);
                    snap.ProdCode = subRecord.GetItem(48).GetString(0); // 产品代码 
                    snap.Name = subRecord.GetItem(55).GetString(0);
                    snap.MarketCode = subRecord.GetItem(167).GetString(0);
                    // Each leader's last price is scaled with the parent product's priceScale and
                    // precision.
                    snap.LastPrice = Convert.ToDecimal((Convert.ToDecimal((long)subRecord.GetItem(31).GetInt64(0)) / priceScale).ToString("f" + precision));
                    snap.ChangePctMin5 = Convert.ToDecimal((int)subRecord.GetItem(47).GetInt32(0)) / DefaultPercentageScale;
                    if (snapshot.RiseFallLeaders.RiseLeaders.Count > i)
                    {
                        snapshot.RiseFallLeaders.RiseLeaders[i] = snap;
                    }
                    else
                    {
                        snapshot.RiseFallLeaders.RiseLeaders.Add(snap);
                    }

                }
                while (fallGroup.RecordCount < snapshot.RiseFallLeaders.RiseLeaders.Count)
                {
                    snapshot.RiseFallLeaders.RiseLeaders.RemoveAt(snapshot.RiseFallLeaders.RiseLeaders.Count - 1);
                }
            }

            // Rise, fall and member counts and the two trend values are copied raw; the trend
            // items are 64-bit but are narrowed to int.
            snapshot.RiseCount = (int)record.GetItem(124).GetInt32(0);
            snapshot.FallCount = (int)record.GetItem(125).GetInt32(0);
            snapshot.MemberCount = (int)record.GetItem(126).GetInt32(0);
            snapshot.IndexFallTrend = (int)record.GetItem(20362).GetInt64(0);
            snapshot.IndexRiseTrend = (int)record.GetItem(20361).GetInt64(0);

            // decimal.Round here rounds half to even, unlike the away-from-zero rounding used for
            // most prices, so 1.225 becomes 1.22.
            snapshot.IOPV = decimal.Round(Convert.ToDecimal(record.GetItem(29).GetInt32(0)) / priceScale / factorFor10w, precision);

            // Read for FXCFES, CJFX, HK and US markets: the 52-week range, EPS and BPS are
            // price-scaled, the bid/offer totals are raw, and the year change is in hundredths.
            if (isForeignExchange)
            {
                snapshot.W52HighPrice = Convert.ToDecimal(Convert.ToDecimal(record.GetItem(20036).GetInt64(0)) / priceScale);// 52周最高价
                snapshot.W52LowPrice = Convert.ToDecimal(Convert.ToDecimal(record.GetItem(20035).GetInt64(0)) / priceScale); // 52周最低价
                snapshot.EPS = Convert.ToDecimal(Convert.ToDecimal((int)record.GetItem(112).GetInt32(0)) / priceScale);
                snapshot.BPS = Convert.ToDecimal(Convert.ToDecimal((int)record.GetItem(94).GetInt32(0)) / priceScale);
                snapshot.TotalOffer = Convert.ToDecimal((long)record.GetItem(20179).GetInt64(0));
                snapshot.TotalOfferBalance = Convert.ToDecimal((long)record.GetItem(20181).GetInt64(0));
                snapshot.TotalBid = Convert.ToDecimal((long)record.GetItem(20180).GetInt64(0));
                snapshot.TotalBidBalance = Convert.ToDecimal((long)record.GetItem(20182).GetInt64(0));

                //收盘总成交
                snapshot.BusinessAmountAfterMarket = (decimal)((long)record.GetItem(55263).GetInt64(0) / sharesPerHand);
                snapshot.BusinessBalanceAfterMarket = (decimal)record.GetItem(55264).GetInt64(0);
                snapshot.WAvgBidPrice = Convert.ToDecimal((Convert.ToDecimal((long)record.GetItem(10039).GetInt64(0)) / priceScale).ToString("f" + precision));
                snapshot.WAvgOfferPrice = Convert.ToDecimal((Convert.ToDecimal((long)record.GetItem(10040).GetInt64(0)) / priceScale).ToString("f" + precision));
                snapshot.YearPreClosePrice = Convert.ToDecimal(record.GetItem(60016).GetInt64(0)) / priceScale;
                snapshot.YearChangePct = Convert.ToDecimal((int)record.GetItem(60015).GetInt32(0)) / DefaultPercentageScale;
            }

            // Greeks, theoretical values and implied volatilities are divided by priceScale as
            // doubles, with no rounding.
            if (isHKVCM)
            {
                int precision3 = priceScale;
                snapshot.Gamma = Convert.ToDouble((int)record.GetItem(20130).GetInt32(0)) / precision3;
                snapshot.Delta = Convert.ToDouble((int)record.GetItem(20131).GetInt32(0)) / precision3;
                snapshot.Theta = Convert.ToDouble((int)record.GetItem(21007).GetInt32(0)) / precision3;
                snapshot.Rho = Convert.ToDouble((int)record.GetItem(21008).GetInt32(0)) / precision3;
                snapshot.Vega = Convert.ToDouble((int)record.GetItem(21009).GetInt32(0)) / precision3;
                snapshot.Psi = Convert.ToDouble((int)record.GetItem(55303).GetInt32(0)) / precision3;
                snapshot.Vanna = Convert.ToDouble((int)record.GetItem(55304).GetInt32(0)) / precision3;
                snapshot.Volga = Convert.ToDouble((int)record.GetItem(55305).GetInt32(0)) / precision3;
                snapshot.Speed = Convert.ToDouble((int)record.GetItem(55306).GetInt32(0)) / precision3;
                snapshot.TheoIV = Convert.ToDouble((int)record.GetItem(55301).GetInt32(0)) / precision3;
                snapshot.TheoPrice = Convert.ToDouble((int)record.GetItem(55302).GetInt32(0)) / precision3;
                snapshot.TimeValue = Convert.ToDouble((int)record.GetItem(55240).GetInt32(0)) / precision3;
                snapshot.ATMCode = record.GetItem(55309).GetString(0);
                snapshot.ATMIV = Convert.ToDouble((int)record.GetItem(55310).GetInt32(0)) / precision3;



                // Records of group 55308 go to IVBidInfos and records of group 55307 to
                // IVOfferInfos; each entry holds only the IV from item 55299.
                IGroup offerIVGroup = record.GetGroup(55308);
                IGroup bidIVGroup = record.GetGroup(55307);
                List<IVBidOfferInfo> buyIVInfos = new List<IVBidOfferInfo>();
                List<IVBidOfferInfo> offerIVInfos = new List<IVBidOfferInfo>();
                if (offerIVGroup != null)
                {
                    IRecord contractRecord = null;
                    for (int i = 0; i < offerIVGroup.RecordCount; i++)
                    {
                        IVBidOfferInfo info = new IVBidOfferInfo();
                        contractRecord = offerIVGroup.GetRecord(i);
                        info.IV = Convert.ToDouble((int)contractRecord.GetItem(55299).GetInt32(0)) / precision3;
                        buyIVInfos.Add(info);
                    }
                }
                if (bidIVGroup != null)
                {
                    IRecord buyRecord = null;
                    for (int i = 0; i < bidIVGroup.RecordCount; i++)
                    {
                        IVBidOfferInfo info = new IVBidOfferInfo();
                        buyRecord = bidIVGroup.GetRecord(i);
                        info.IV = Convert.ToDouble((int)buyRecord.GetItem(55299).GetInt32(0)) / precision3;
                        offerIVInfos.Add(info);
                    }
                }
                snapshot.IVBidInfos = buyIVInfos;
                snapshot.IVOfferInfos = offerIVInfos;
            }
            // For CCFX_GRAIN, TimeValue is overwritten with the unscaled integer from item 20575.
            if (snapshot.MarketCode == "CCFX_GRAIN")
            {
                snapshot.TimeValue = (double)(int)record.GetItem(20575).GetInt32(0);
            }
            // For FXCFES, CJFX, bond and money markets, Change and ChangePct are recomputed here
            // and replace the values read from items 20037 and 20038. A marker in either price
            // sets both to the marker. A positive BusinessFinalPrice gives Change = LastPrice -
            // BusinessFinalPrice and ChangePct = Change / BusinessFinalPrice * 100, so 7.12
            // against 7.00 gives 0.12 and about 1.714.
            if (isCJFX || isFXCFES || isBONDCFES || isMMCFES)
            {
                snapshot.Rinking = (int)record.GetItem(199).GetInt32(0);
                snapshot.ContractType = record.GetItem(178).GetString(0);
                snapshot.BusinessTerm = record.GetItem(150).GetString(0);
                // AvgPriceRate is divided by priceScale and then by 100 before the fixed-point
                // trim.
                snapshot.AvgPriceRate = Convert.ToDecimal((Convert.ToDecimal((long)record.GetItem(55241).GetInt64(0)) / UInt32.Parse(priceScale.ToString()) / DefaultPercentageScale).ToString("f" + precision));
                if (snapshot.BusinessFinalPrice == Int32.MaxValue - 4369 || lastestPrice == Int32.MaxValue - 4369)
                {
                    snapshot.Change = Int32.MaxValue - 4369;
                    snapshot.ChangePct = Int32.MaxValue - 4369;
                }
                else if (snapshot.BusinessFinalPrice > 0)
                {
                    snapshot.Change = snapshot.LastPrice - snapshot.BusinessFinalPrice;
                    snapshot.ChangePct = snapshot.BusinessFinalPrice == 0 ? 0 : snapshot.Change / snapshot.BusinessFinalPrice * DefaultPercentageScale;
                }
                else if ("XY_MO2" == snapshot.MarketCode)
                {//无前收的时候 要重计算
                    // For XY_MO2 with a non-positive BusinessFinalPrice, the base is derived
                    // backwards from the received Change. LastPrice 7.10 and Change 0.05 give
                    // 7.05, which also becomes ChangeBasePrice, and ChangePct is about 0.709.
                    decimal businessFinalPrice = snapshot.LastPrice - snapshot.Change;
                    snapshot.BusinessFinalPrice = businessFinalPrice;
                    snapshot.ChangeBasePrice = businessFinalPrice;
                    snapshot.ChangePct = businessFinalPrice == 0 ? 0 : snapshot.Change / businessFinalPrice * DefaultPercentageScale;
                }

                // Group 147 becomes BestPriceDataGroup with one entry per record, and the list is
                // replaced only when the group exists. Prices here use Math.Round(value,
                // precision), which rounds half to even, and every price keeps the marker
                // unscaled.
                IGroup group147 = record.GetGroup(147);
                if (group147 != null)
                {
                    List<ExchangeBestPriceData> exchangeBestPriceDatas = new List<ExchangeBestPriceData>();

                    for (int i = 0; i < group147.RecordCount; i++)
                    {
                        IRecord subRecord = group147.GetRecord(i);
                        ExchangeBestPriceData data = new ExchangeBestPriceData();
                        data.BusinessType = (int)subRecord.GetItem(146).GetInt32(0);

                        long subOpenPrice = (long)subRecord.GetItem(10018).GetInt64(0);
                        data.OpenPrice = subOpenPrice == Int32.MaxValue - 4369 ? subOpenPrice : Math.Round(Convert.ToDecimal(subOpenPrice) / priceScale, precision); // 开盘价

                        long lPrice = (long)subRecord.GetItem(31).GetInt64(0);
                        data.LastPrice = lPrice == Int32.MaxValue - 4369 ? lPrice : Math.Round(Convert.ToDecimal(lPrice) / priceScale, precision); // 最新价

                        long subHighPrice = (long)subRecord.GetItem(332).GetInt64(0);
                        data.HighPrice = subHighPrice == Int32.MaxValue - 4369 ? subHighPrice : Math.Round(Convert.ToDecimal(subHighPrice) / priceScale, precision); // 最高价

                        long subLowPrice = (long)subRecord.GetItem(333).GetInt64(0);
                        data.LowPrice = subLowPrice == Int32.MaxValue - 4369 ? subLowPrice : Math.Round(Convert.ToDecimal(subLowPrice) / priceScale, precision); // 最低价

                        long businessFinalPrice = (long)subRecord.GetItem(149).GetInt64(0);
                        data.BusinessFinalPrice = businessFinalPrice == Int32.MaxValue - 4369 ? businessFinalPrice : Math.Round(Convert.ToDecimal(businessFinalPrice) / priceScale, precision);

                        data.MarketDate = (int)subRecord.GetItem(230).GetInt32(0);
                        data.DataTimestamp = (int)subRecord.GetItem(10178).GetInt32(0); // 数据的时间戳
                        data.HighTimestamp = (int)subRecord.GetItem(179).GetInt32(0);
                        data.LowTimestamp = (int)subRecord.GetItem(156).GetInt32(0);
                        data.BusinessLastClosedate = (int)subRecord.GetItem(148).GetInt32(0);
                        data.OpenTimestamp = (int)subRecord.GetItem(158).GetInt32(0);
                        long extLastPrice = (long)subRecord.GetItem(55138).GetInt64(0);
                        data.LastExtPrice = extLastPrice == Int32.MaxValue - 4369 ? extLastPrice : Math.Round(Convert.ToDecimal(extLastPrice) / priceScale, precision);
                        // PriceChange and ChangePct per entry are set as follows. Money markets
                        // scale item 20037 and divide it by the entry's previous price. The two
                        // swap codes derive the previous price as LastPrice - PriceChange. XY_PXJ
                        // sets change and previous price to the marker and scales item 20038. All
                        // others compute the change from last and previous prices, or set both
                        // values to the marker when either price is the marker.
                        if (isMMCFES)
                        {
                            data.PriceChange = Math.Round(Convert.ToDecimal((long)subRecord.GetItem(20037).GetInt64(0)) / priceScale, precision);
                            data.ChangePct = data.BusinessFinalPrice == 0 ? 0 : data.PriceChange / data.BusinessFinalPrice * DefaultPercentageScale; // 涨跌幅
                        }
                        else if (marketCode == "SXDCSWAPDDB" || marketCode == "SXDBOFFERDDB")
                        {
                            data.PriceChange = Convert.ToDecimal((long)subRecord.GetItem(20037).GetInt64(0)) / priceScale;
                            data.BusinessFinalPrice = data.LastPrice - data.PriceChange;
                            data.ChangePct = data.BusinessFinalPrice == 0 ? 0 : data.PriceChange / data.BusinessFinalPrice * DefaultPercentageScale; // 涨跌幅 
                        }
                        else if (marketCode == MarketCode.XY_PXJ)
                        {
                            data.PriceChange = Int32.MaxValue - 4369;
                            data.BusinessFinalPrice = Int32.MaxValue - 4369;
                            // For XY_PXJ, raw 15 with scale 1000 gives ChangePct 0.015 * 100 =
                            // 1.5.
                            data.ChangePct = Convert.ToDecimal((int)subRecord.GetItem(20038).GetInt32(0)) / priceScale * DefaultPercentageScale;
                        }
                        else if (data.BusinessFinalPrice == Int32.MaxValue - 4369 || data.LastPrice == Int32.MaxValue - 4369)
                        {
                            data.PriceChange = Int32.MaxValue - 4369;// 涨跌额
                            data.ChangePct = Int32.MaxValue - 4369;// 涨跌幅
                        }
                        else
                        {
                            data.PriceChange = data.LastPrice - data.BusinessFinalPrice; // 涨跌额
                            data.ChangePct = data.BusinessFinalPrice == 0 ? 0 : data.PriceChange / data.BusinessFinalPrice * DefaultPercentageScale; // 涨跌幅
                        }

                        decimal totalAmount = Convert.ToDecimal((long)subRecord.GetItem(387).GetInt64(0));
                        // Balances are raw / priceScale times the market's money factor, so raw
                        // 5000 with scale 1000 and the default factor 10000 gives 50000. The
                        // marker passes through unchanged.
                        data.TotalBalance = totalAmount == Int32.MaxValue - 4369 ? totalAmount : (totalAmount / priceScale) * factor;

                        decimal businessLastTotalBalance = Convert.ToDecimal((long)subRecord.GetItem(173).GetInt64(0));
                        data.LastTotalBalance = businessLastTotalBalance == Int32.MaxValue - 4369 ? businessLastTotalBalance : (businessLastTotalBalance / priceScale) * factor;

                        long WavgPrice = (long)subRecord.GetItem(50).GetInt64(0);
                        data.WavgPrice = WavgPrice == Int32.MaxValue - 4369 ? WavgPrice : Math.Round(Convert.ToDecimal(WavgPrice) / priceScale, precision); // 加权平均价

                        decimal volumePiece = Convert.ToDecimal((long)subRecord.GetItem(206).GetInt64(0));
                        // Volume in pieces is sent in hundredths, so raw 350 becomes 3.5.
                        data.VolumePiece = volumePiece == Int32.MaxValue - 4369 ? volumePiece : volumePiece / DefaultPercentageScale;

                        data.ContributorName = subRecord.GetItem(176).GetString(0); // 外汇行情贡献者名称(000176)
                        data.BsType = (int)subRecord.GetItem(180).GetInt32(0);

                        exchangeBestPriceDatas.Add(data);
                    }
                    snapshot.BestPriceDataGroup = exchangeBestPriceDatas;
                }
            }

            // FXOPTION replaces FXOptionData with a new object on every AllData parse.
            // StartRestDateTime is set only when the yyyyMMdd date parses, and the rates, swap
            // point and option prices are divided by priceScale without rounding.
            if (marketCode == "FXOPTION")
            {
                snapshot.FXOptionData = new FXOptionData();
                snapshot.FXOptionData.StartRestDate = Convert.ToInt32(record.GetItem(157).GetInt32(0));
                var stadt = snapshot.FXOptionData.StartRestDate;
                if (DateTime.TryParseExact(stadt.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out marketTime))
                {
                    snapshot.FXOptionData.StartRestDateTime = marketTime;
                }
                snapshot.FXOptionData.NativeRate = Convert.ToDecimal((long)record.GetItem(188).GetInt64(0)) / priceScale;
                snapshot.FXOptionData.ForeignRate = Convert.ToDecimal((long)record.GetItem(189).GetInt64(0)) / priceScale;
                snapshot.FXOptionData.SwapPoint = Convert.ToDecimal((long)record.GetItem(170).GetInt64(0)) / priceScale;
                snapshot.FXOptionData.SpotPrice = Convert.ToDecimal((long)record.GetItem(185).GetInt64(0)) / priceScale;
                snapshot.FXOptionData.ExcutionPrice = Convert.ToDecimal((long)record.GetItem(184).GetInt64(0)) / priceScale;
                snapshot.FXOptionData.RiseOpt = Convert.ToDecimal((long)record.GetItem(186).GetInt64(0)) / priceScale;
                snapshot.FXOptionData.DropOpt = Convert.ToDecimal((long)record.GetItem(187).GetInt64(0)) / priceScale;
            }

            // Auction price is scaled and rounded like the last price, auction volume is converted
            // to lots with rounding, and auction balance stays raw; these three are set for every
            // market in AllData mode.
            long auctionPrice = (long)record.GetItem(55361).GetInt64(0);
            snapshot.AuctionPrice = Math.Round(Convert.ToDecimal(auctionPrice) / priceScale, precision, MidpointRounding.AwayFromZero);
            decimal auctionAmount = Convert.ToDecimal((long)record.GetItem(55362).GetInt64(0));
            snapshot.AuctionAmount = Math.Round(auctionAmount / sharesPerHand, MidpointRounding.AwayFromZero);
            snapshot.AuctionBalance = Convert.ToDecimal((long)record.GetItem(55363).GetInt64(0));
            return snapshot;
        }

        /// <summary>
        /// 获取金额系数，转换真实金额的系数
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static decimal GetMoneyTransFactor(string marketCode)
        {
            // Returns the multiplier that turns a scaled balance into a money amount: 1 for a null
            // or empty code, 100000000 for the three listed markets, 1000000 for XY_HJS and 10000
            // for any other code. ParseToProduct applies it after dividing by priceScale, while
            // ParseToCandle divides it by priceScale first.
            decimal factor = 1;
            if (string.IsNullOrEmpty(marketCode))
            {
                return factor;
            }
            if (marketCode == MarketCode.INDIAN_BULLION
                || marketCode == MarketCode.KIND_OF_DISPERSED_TRADING
                || marketCode == MarketCode.INDIAN_STOCK
                )
            {
                factor = 100000000;
            }
            else if (marketCode == MarketCode.XY_HJS)
            {
                factor = 1000000;
            }
            else
            {
                factor = 10000;
            }
            return factor;
        }

        /// <summary>
        /// 更新期权行情数据
        /// </summary>
        /// <param name="record"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateOptionProduct(this IRecord record)
        {
            // Does nothing when no snapshot is stored for the code pair, so the snapshot must have
            // been created earlier by ParseToProduct.
            string sCode = record.GetItem(48).GetString(0); // 产品代码
            string marketCode = record.GetItem(167).GetString(0);
            QuoteSnapshot snapshot = QuoteDataStore.GetQuoteSnapshot(marketCode, sCode);
            if (snapshot == null)
            {
                return;
            }
            // The strike scale comes from GetPriceScale instead of the MarketInfo.PriceScale used
            // elsewhere, while precision still comes from MarketInfo or defaults to 2.
            int tranScale = GetPriceScale(snapshot.Mic, snapshot.MarketInfo);
            int precision = snapshot.MarketInfo == null ? 2 : snapshot.MarketInfo.PricePrecision;

            snapshot.ExerciseDate = Convert.ToInt32(record.GetItem(20102).GetInt32(0)); // 行权日可能是0
            snapshot.Underlying = record.GetItem(20101).GetString(0);
            // Exercise price is raw / tranScale rounded half away from zero; raw 2750 with the
            // default scale 1000 gives 2.75.
            snapshot.ExercisePrice = Math.Round(Convert.ToDecimal((long)record.GetItem(20103).GetInt64(0)) / tranScale, precision, MidpointRounding.AwayFromZero);
            // The remaining contract terms, dates, status flag, tick size and phase code are
            // copied as sent and overwrite what ParseToProduct stored.
            snapshot.ContractUnit = Convert.ToInt32(record.GetItem(20104).GetInt32(0));
            snapshot.ContractCode = record.GetItem(20105).GetString(0);
            snapshot.ContractType = record.GetItem(178).GetString(0);
            snapshot.ExerciseType = record.GetItem(20106).GetString(0);
            snapshot.CallPut = record.GetItem(20107).GetString(0);
            snapshot.StartTradeDate = Convert.ToInt32(record.GetItem(20108).GetInt32(0));
            snapshot.EndTradeDate = Convert.ToInt32(record.GetItem(20109).GetInt32(0));
            snapshot.ExpireDate = Convert.ToInt32(record.GetItem(20110).GetInt32(0));
            snapshot.SecurityStatusFlag = Convert.ToInt32(record.GetItem(20111).GetInt32(0));
            snapshot.TickSize = Convert.ToInt32(record.GetItem(20112).GetInt32(0));
            snapshot.Tradingphasecode = record.GetItem(20113).GetString(0);
        }
        /// <summary>
        /// 获取价格转换系数
        /// </summary>
        /// <param name="mic"></param>
        /// <param name="marketInfo"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static int GetPriceScale(string mic, MarketInfo marketInfo)
        {
            // ICEFE and CME use the market's own scale, or 10000 when MarketInfo is missing. CCFX,
            // CBOT, NYBOT and LSE use a divisor of 1, so their raw prices are taken as they are.
            // Any other Mic uses 1000.
            if (mic == ExchangeTypeConstant.ICEFE || mic == ExchangeTypeConstant.CME)
            {
                if (marketInfo != null)
                {
                    return marketInfo.PriceScale;
                }
                else
                {
                    return 10000;
                }
            }
            if (mic == ExchangeTypeConstant.CCFX || mic == ExchangeTypeConstant.CBOT || mic == ExchangeTypeConstant.NYBOT || mic == ExchangeTypeConstant.LSE)
            {
                return 1;
            }
            return DefaultPriceScale;
        }

        /// <summary>
        /// Attaches MarketInfo to a snapshot that lacks it and leaves an existing one untouched; a
        /// null snapshot is ignored. A market code without a dot is looked up with an empty second
        /// key; otherwise it is split at the first dot, so "AA.BB" looks up FinanceMic "AA" and
        /// MicAbbr "BB". MarketCode must be non-null when MarketInfo is missing. If the lookup
        /// returns null, the next call tries again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateMarketInfo(this QuoteSnapshot quoteData)
        {
            if (quoteData != null && quoteData.MarketInfo == null)
            {
                int m = quoteData.MarketCode.IndexOf('.');
                if (m == -1)
                {
                    quoteData.MarketInfo = QuoteDataStore.GetMarketTypes(quoteData.MarketCode, string.Empty);
                }
                else
                {
                    string FinanceMic = quoteData.MarketCode.Substring(0, m);
                    string MicAbbr = quoteData.MarketCode.Substring(m + 1, quoteData.MarketCode.Length - m - 1);
                    quoteData.MarketInfo = QuoteDataStore.GetMarketTypes(FinanceMic, MicAbbr);
                }
            }
        }
        /// <summary>
        /// 补全期货到期日，并请求期权的扩展字段
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MakeupSnapShot(this IRecord recordItem, QuoteSnapshot quoteData)
        {
            // Takes the extension marker from the record before the extra requests are made.
            quoteData.SpecialMarker = recordItem.GetItem(20100).GetInt64(0).ToString();
            List<QuoteCode> dataPushs = new List<QuoteCode>();
            dataPushs.Add(new QuoteCode() { ProdCode = quoteData.ProdCode, MarketCode = quoteData.MarketCode });
            // Futures ask the adapter for the code properties of this one product and take the
            // first result's ExpireDate as ExerciseDate.
            if (MarketCodeConstant.IsFutureData(quoteData.MarketCode))
            {
                IList<CodeProperty> property = SdkAdapter.GetCodeProperty(dataPushs);
                if (property != null)
                {
                    quoteData.ExerciseDate = property.FirstOrDefault().ExpireDate;
                }
            }
            // Options ask the adapter to fill the listed extended option fields for this product;
            // this method assigns none of those fields itself.
            if (MarketCodeConstant.IsOptionData(quoteData.MarketCode))
            {
                List<string> optionDataRequest = new List<string>() { "ContractType",
                    "OptionExerciseType",
                    "OptionContractCode",
                    "OptionContractUnit",
                    "ContractRulev1",
                    "ContractRulev2",
                    "ExercisePriceLimit",
                    "ExercisePrice",
                    "OptionCallPut",
                    "Underlying",
                    "InstrumentNamev1",
                    "EnglishName",
                    "ExerciseType"
};

                SdkAdapter.UpdateOptionSnapshot(dataPushs, optionDataRequest);
            }
        }

        /// <summary>
        /// Reports whether market info is known for the record's market and returns the Mic used.
        /// The Mic comes from item 20018, or else from the part of item 167 before the first dot
        /// ("AA.BB" gives "AA"). When neither yields a Mic, the method returns true with an empty
        /// mic; otherwise it returns true only if the store holds at least one MarketInfo for that
        /// Mic.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool HasMarketInfo(this IRecord recordItem, out string mic)
        {
            mic = recordItem.GetItem(20018).GetString(0);
            if (string.IsNullOrEmpty(mic))
            {
                string ss = recordItem.GetItem(167).GetString(0);
                mic = string.IsNullOrEmpty(ss) ? string.Empty : ss.Split('.')[0];
                if (string.IsNullOrEmpty(mic))
                {
                    return true;
                }
            }
            List<MarketInfo> marketInfo = QuoteDataStore.GetMarketInfo(mic);

            return marketInfo != null && marketInfo.Count > 0;
        }
        /// <summary>
        /// Builds a MarketSnap from a market reference record. It reads market identity and time
        /// zone, the trade-time groups (55252), each with its sections (20025), and one new
        /// QuoteSnapshot per product in group 20030. The products are returned in ProductGrp rather
        /// than looked up in the store.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MarketSnap ParseToMarketReference(this IRecord recordItem)
        {
            MarketSnap cp = new MarketSnap();

            cp.FinanceMic = recordItem.GetItem(20018).GetString(0);
            cp.MicAbbr = recordItem.GetItem(103).GetString(0);
            cp.FinanceName = recordItem.GetItem(20019).GetString(0);
            cp.MarketDate = Convert.ToInt32(recordItem.GetItem(230).GetInt32(0)); //市场日期
            cp.InitDate = Convert.ToInt32(recordItem.GetItem(75).GetInt32(0)); //发布日期
            cp.TimeZone = (int)recordItem.GetItem(20020).GetInt32(0);
            cp.TimeZoneCode = recordItem.GetItem(128).GetString(0);

            IGroup timeGrpQuery = recordItem.GetGroup(55252);
            IRecord timeGroupRecord = null;
            IRecord sectionGroupRecord = null;
            TradeTimeGrpItem tempTimeGrpItem = null;
            // TradeTimeGrp is always a list, empty when group 55252 is absent; a time group
            // without sections keeps TradeSectionGrp unset.
            cp.TradeTimeGrp = new List<TradeTimeGrpItem>();
            if (timeGrpQuery != null)
            {
                for (int i = 0; i < timeGrpQuery.RecordCount; i++)
                {
                    timeGroupRecord = timeGrpQuery.GetRecord(i);
                    if (timeGroupRecord != null)
                    {
                        tempTimeGrpItem = new TradeTimeGrpItem();
                        // TradeTimeIndex is read as an 8-bit value; products later pick the
                        // section list whose index matches their own.
                        tempTimeGrpItem.TradeTimeIndex = (int)timeGroupRecord.GetItem(55253).GetInt8(0);

                        IGroup sectionGrpQuery = timeGroupRecord.GetGroup(20025);
                        if (sectionGrpQuery != null)
                        {
                            tempTimeGrpItem.TradeSectionGrp = new List<TradeSection>();
                            for (int j = 0; j < sectionGrpQuery.RecordCount; j++)
                            {
                                sectionGroupRecord = sectionGrpQuery.GetRecord(j);

                                if (sectionGroupRecord != null)
                                {
                                    tempTimeGrpItem.TradeSectionGrp.Add(new TradeSection
                                    {
                                        OpenTime = Convert.ToInt32(sectionGroupRecord.GetItem(20026).GetInt32(0)),
                                        CloseTime = Convert.ToInt32(sectionGroupRecord.GetItem(20027).GetInt32(0)),
                                        OpenMinutes = (int)sectionGroupRecord.GetItem(74).GetInt32(0),
                                        CloseMinutes = (int)sectionGroupRecord.GetItem(76).GetInt32(0),
                                    });
                                }
                            }
                        }

                        cp.TradeTimeGrp.Add(tempTimeGrpItem);
                    }
                }
            }

            // Futures/options status is judged once from the reference's MicAbbr, so it applies to
            // every product in the record.
            bool isFutureOrOptionData = MarketCodeConstant.IsFutureOrOptionData(cp.MicAbbr);
            IGroup prodGroupQuery = recordItem.GetGroup(20030);
            IRecord prodRecord = null;
            QuoteSnapshot product = null;

            cp.ProductGrp = new ConcurrentBag<QuoteSnapshot>();

            if (prodGroupQuery != null)
            {
                // priceScale and precision live outside the loop, so a product without MarketInfo
                // reuses the values of the last product that had one, or 1000 and 2 if none came
                // before.
                int priceScale = DefaultPriceScale;
                int precision = 2;
                // Products are walked from the last record to the first; ConcurrentBag does not
                // keep insertion order in any case.
                for (int i = prodGroupQuery.RecordCount - 1; i >= 0; i--)
                {
                    prodRecord = prodGroupQuery.GetRecord(i);

                    if (prodRecord != null)
                    {
                        product = new QuoteSnapshot();
                        product.ProdCode = prodRecord.GetItem(48).GetString(0); // 产品代码
                        product.Name = prodRecord.GetItem(55).GetString(0);
                        product.NameExt = prodRecord.GetItem(55249).GetString(0);
                        product.SpecialMarker = prodRecord.GetItem(20100).GetInt64(0).ToString();
                        string sptmarketCode = prodRecord.GetItem(167).GetString(0);
                        // Product market codes are built as FinanceMic + "." + item 167, the
                        // dotted form that UpdateMarketInfo splits.
                        product.MarketCode = cp.FinanceMic + "." + sptmarketCode;
                        if ("SSE" == product.MarketCode)
                        {
                            product.Name = product.Name?.Replace("元大上証50", "SSE 50");
                        }

                        if (MarketCodeConstant.IsNEEQ(product.MarketCode) && !string.IsNullOrEmpty(product.NameExt))
                        {
                            product.Name = product.NameExt;
                        }

                        // MarketInfo is looked up per product with the reference's FinanceMic and
                        // the product's own market code.
                        product.MarketInfo = QuoteDataStore.GetMarketTypes(cp.FinanceMic, sptmarketCode);

                        product.TradeTimeIndex = (int)prodRecord.GetItem(55253).GetInt8(0);
                        // For trade-time index 1 or 2, the matching group's section list is
                        // assigned to the product's MarketInfo. SingleOrDefault throws if two
                        // groups share that index and yields null when none match; other indexes
                        // leave TradeSections as they are.
                        if (product.TradeTimeIndex == 1)
                        {
                            if (product.MarketInfo != null)
                            {
                                product.MarketInfo.TradeSections = cp.TradeTimeGrp.SingleOrDefault(c => c.TradeTimeIndex == product.TradeTimeIndex)?.TradeSectionGrp;
                            }
                        }
                        else if (product.TradeTimeIndex == 2)
                        {
                            if (product.MarketInfo != null)
                            {
                                product.MarketInfo.TradeSections = cp.TradeTimeGrp.SingleOrDefault(c => c.TradeTimeIndex == product.TradeTimeIndex)?.TradeSectionGrp;
                            }
                        }

                        if (product.MarketInfo != null)
                        {
                            priceScale = product.MarketInfo.PriceScale;
                            precision = product.MarketInfo.PricePrecision;
                        }
                        product.SharesPerHand = Convert.ToInt32(prodRecord.GetItem(72).GetInt32(0));
                        // PreClose and PreSettlementPrice are read here as doubles, whereas
                        // ParseToProduct reads the same items as integers; the limit prices are
                        // rounded half away from zero.
                        product.PreClose = Convert.ToDecimal((Convert.ToDouble(prodRecord.GetItem(140).GetDouble(0)) / priceScale).ToString("f" + precision));
                        product.UpPrice = Math.Round(Convert.ToDecimal((long)prodRecord.GetItem(20028).GetInt64(0)) / priceScale, precision, MidpointRounding.AwayFromZero);
                        product.DownPrice = Math.Round(Convert.ToDecimal((long)prodRecord.GetItem(20029).GetInt64(0)) / priceScale, precision, MidpointRounding.AwayFromZero);

                        if (isFutureOrOptionData)
                        {
                            product.Position = Convert.ToInt64((long)prodRecord.GetItem(95).GetInt64(0));
                            product.AmountDelta = Convert.ToInt64((long)prodRecord.GetItem(123).GetInt64(0)); // AmountDelta
                            product.SettlementPrice = Convert.ToDecimal((Convert.ToDecimal(prodRecord.GetItem(27).GetInt64(0)) / priceScale).ToString("f" + precision));
                            product.PreSettlementPrice = Convert.ToDecimal((Convert.ToDouble(prodRecord.GetItem(28).GetDouble(0)) / priceScale).ToString("f" + precision));
                            // Same base-price rule as ParseToProduct: previous settlement for
                            // futures and options, unless it is zero.
                            product.ChangeBasePrice = Decimal.Zero == product.PreSettlementPrice ? product.PreClose : product.PreSettlementPrice;
                        }
                        else
                        {
                            product.ChangeBasePrice = product.PreClose;
                        }
                        IGroup depthGroupQuery = prodRecord.GetGroup(20122);
                        IRecord depthItem = null;
                        // Every item 20119 in group 20122 is collected into PinYinSpelling; the
                        // list is empty when the group is absent.
                        product.PinYinSpelling = new List<string>();
                        if (depthGroupQuery != null)
                        {
                            for (int j = 0; j < depthGroupQuery.RecordCount; j++)
                            {
                                depthItem = depthGroupQuery.GetRecord(j);
                                product.PinYinSpelling.Add(depthItem.GetItem(20119).GetString(0));
                            }
                        }
                        // The type-code mapping is registered per product with the same key form
                        // as in ParseToProduct.
                        QuoteDataStore.UpdateTypeCode(product.ProdCode + "." + product.Mic, product.MarketCode);

                        cp.ProductGrp.Add(product);
                    }
                }
            }

            return cp;
        }
        /// <summary>
        /// 按扩展市场标志把产品加入对应的市场快照
        /// </summary>
        /// <param name="productGrpObject"></param>
        /// <param name="marketReference"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void FixSpecialMarketSnap(QuoteSnapshot productGrpObject, MarketSnap marketReference)
        {
            // Adds the product to the XY_NC market snap when marker bit value 256 is set, and to
            // the XY_HJS snap when 512 is set; both can apply. A missing target snap is created
            // from the reference snap's metadata, sharing its TradeTimeGrp list, and then stored.
            // A marker that does not parse adds nothing.
            long specialMarker = 0;
            if (long.TryParse(productGrpObject.SpecialMarker, out specialMarker))
            {
                if ((specialMarker & 256L) != 0)
                {
                    MarketSnap marketRef_NC = QuoteDataStore.GetMarketSnap(MarketCode.XY_NC);
                    if (marketRef_NC != null)
                    {
                        marketRef_NC.ProductGrp.Add(productGrpObject);
                    }
                    else
                    {
                        MarketSnap _marketRef_NC = new MarketSnap();
                        _marketRef_NC.FinanceMic = marketReference.FinanceMic;
                        _marketRef_NC.MicAbbr = marketReference.MicAbbr;
                        _marketRef_NC.FinanceName = marketReference.FinanceName;
                        _marketRef_NC.MarketDate = marketReference.MarketDate;
                        _marketRef_NC.InitDate = marketReference.InitDate;
                        _marketRef_NC.TimeZone = marketReference.TimeZone;
                        _marketRef_NC.TimeZoneCode = marketReference.TimeZoneCode;
                        _marketRef_NC.DSTFlag = marketReference.DSTFlag;
                        _marketRef_NC.TradeTimeGrp = marketReference.TradeTimeGrp;
                        _marketRef_NC.ProductGrp = new ConcurrentBag<QuoteSnapshot>();
                        _marketRef_NC.ProductGrp.Add(productGrpObject);
                        QuoteDataStore.AddOrUpdateMarketSnap(MarketCode.XY_NC, _marketRef_NC);
                    }
                }

                if ((specialMarker & 512L) != 0)
                {
                    MarketSnap marketRef_HJS = QuoteDataStore.GetMarketSnap(MarketCode.XY_HJS);
                    if (marketRef_HJS != null)
                    {
                        marketRef_HJS.ProductGrp.Add(productGrpObject);
                    }
                    else
                    {
                        MarketSnap _marketRef_HJS = new MarketSnap();
                        _marketRef_HJS.FinanceMic = marketReference.FinanceMic;
                        _marketRef_HJS.MicAbbr = marketReference.MicAbbr;
                        _marketRef_HJS.FinanceName = marketReference.FinanceName;
                        _marketRef_HJS.MarketDate = marketReference.MarketDate;
                        _marketRef_HJS.InitDate = marketReference.InitDate;
                        _marketRef_HJS.TimeZone = marketReference.TimeZone;
                        _marketRef_HJS.TimeZoneCode = marketReference.TimeZoneCode;
                        _marketRef_HJS.DSTFlag = marketReference.DSTFlag;
                        _marketRef_HJS.TradeTimeGrp = marketReference.TradeTimeGrp;
                        _marketRef_HJS.ProductGrp = new ConcurrentBag<QuoteSnapshot>();
                        _marketRef_HJS.ProductGrp.Add(productGrpObject);
                        QuoteDataStore.AddOrUpdateMarketSnap(MarketCode.XY_HJS, _marketRef_HJS);
                    }
                }
            }
        }
        /// <summary>
        /// 解析某个产品的K线有效字段
        /// </summary>
        /// <param name="recordItem"></param>
        /// <param name="snapshot"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static KLineInfo ParseToCandle(this IRecord recordItem, QuoteSnapshot snapshot)
        {
            KLineInfo candle = new KLineInfo();

            // With a null snapshot the defaults stay: scale 1000, precision 2, volume divisor 100
            // and money factor 1.
            int changeScale = DefaultPercentageScale;
            int priceScale = DefaultPriceScale; // 默认为1000
            int pricePrecision = DefaultPrecision; //价格的小数点个数
            decimal factor = 1m;

            if (snapshot != null)
            {
                bool isForeignExchange = MarketCodeConstant.IsFXCFES(snapshot.Mic) || MarketCodeConstant.IsCJFX(snapshot.Mic);
                bool isCJFX = MarketCodeConstant.IsCJFX(snapshot.Mic);
                bool isBONDCFES = MarketCodeConstant.IsBONDCFES(snapshot.Mic) && !MarketCodeConstant.IsBONDCFESIndex(snapshot.MarketCode);
                bool isMMCFES = MarketCodeConstant.IsMMCFES(snapshot.Mic);     //货币市场精度也扩展到4

                if (snapshot.MarketInfo != null)
                {
                    if (snapshot.MarketInfo.PriceScale != 0)
                    {
                        priceScale = snapshot.MarketInfo.PriceScale;
                    }
                    pricePrecision = snapshot.MarketInfo.PricePrecision;
                }

                // FXCFES and CJFX (tested on Mic) use the tick size as the number of decimals, and
                // the isCJFX check repeats that assignment. Bond markets (except index codes) and
                // money markets then override it with 4.
                if (isForeignExchange)
                {
                    pricePrecision = snapshot.TickSize;
                }
                if (isCJFX)
                {
                    pricePrecision = snapshot.TickSize;
                }
                if (isBONDCFES || isMMCFES)
                {
                    pricePrecision = 4;   //货币市场精度也扩展到4
                }

                // The volume divisor is 1 for futures, options and HK data and the lot size
                // otherwise; a lot size of 0 becomes 100 here, not 1 as in ParseToProduct.
                changeScale = (MarketCodeConstant.IsFutureOrOptionData(snapshot.Mic) || MarketCodeConstant.IsHKData(snapshot.Mic)) ? 1 : snapshot.SharesPerHand;

                if (changeScale == 0)
                {
                    changeScale = DefaultPercentageScale;
                }

                if (isForeignExchange || isCJFX || isBONDCFES || isMMCFES)
                {
                    // With the default money factor 10000 over scale 1000, factor is 10, so candle
                    // volume becomes raw / divisor * 10.
                    factor = GetMoneyTransFactor(snapshot.MarketCode) / priceScale;
                }
            }

            candle.Date = Convert.ToInt32(recordItem.GetItem(20041).GetInt32(0)); // 某个交易周期（K线）的起始日期 yyyyMMdd
            candle.Time = Convert.ToInt32(recordItem.GetItem(10014).GetInt32(0)); // 某个交易周期（K线）的起始时间 HHmm          

            string[] formats;
            string src;

            // Daily candles have Time 0 and parse as yyyyMMdd, while intraday ones pad HHmm to
            // four digits, so 930 becomes 0930. If parsing fails, DateTime stays unset.
            if (candle.Time == 0)
            {
                formats = new string[] { "yyyyMMdd" };
                src = candle.Date.ToString();
            }
            else
            {
                formats = new string[] { "yyyyMMddHHmm" };
                src = candle.Date.ToString() + candle.Time.ToString().PadLeft(4, '0');
            }

            if (DateTime.TryParseExact(src
                                       , formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime marketTime))
            {
                candle.DateTime = marketTime;
            }

            candle.PricePricesion = pricePrecision;
            candle.Position = Convert.ToInt64(recordItem.GetItem(95).GetInt64(0));
            // The division is done in integer arithmetic before multiplying by factor, and the
            // product is truncated by the cast to long: raw 1250 over divisor 100 gives 12, and
            // times factor 10 gives 120.
            candle.Amount = (long)((decimal)(Convert.ToInt64(recordItem.GetItem(387).GetInt64(0)) / changeScale) * factor);

            candle.Balance = Convert.ToInt64(recordItem.GetItem(8504).GetInt64(0));
            // OHLC and limit prices keep the marker; other values are scaled and trimmed to
            // pricePrecision by the string round trip. Settlement and previous close have no
            // marker check.
            long openPrice = (long)recordItem.GetItem(10018).GetInt64(0);
            candle.OpenPrice = Int32.MaxValue - 4369 == openPrice ? Int32.MaxValue - 4369 : Convert.ToDecimal((Convert.ToDecimal(openPrice) / priceScale).ToString("f" + pricePrecision));

            long closePrice = (long)recordItem.GetItem(10204).GetInt64(0);
            candle.ClosePrice = Int32.MaxValue - 4369 == closePrice ? Int32.MaxValue - 4369 : Convert.ToDecimal((Convert.ToDecimal(closePrice) / priceScale).ToString("f" + pricePrecision));

            long highPrice = (long)recordItem.GetItem(332).GetInt64(0);
            candle.HighPrice = Int32.MaxValue - 4369 == highPrice ? Int32.MaxValue - 4369 : Convert.ToDecimal((Convert.ToDecimal(highPrice) / priceScale).ToString("f" + pricePrecision));

            long lowPrice = (long)recordItem.GetItem(333).GetInt64(0);
            candle.LowPrice = Int32.MaxValue - 4369 == lowPrice ? Int32.MaxValue - 4369 : Convert.ToDecimal((Convert.ToDecimal(lowPrice) / priceScale).ToString("f" + pricePrecision));

            long upPrice = (long)recordItem.GetItem(20028).GetInt64(0);
            candle.UpPrice = Int32.MaxValue - 4369 == upPrice ? Int32.MaxValue - 4369 : Convert.ToDecimal((Convert.ToDecimal(upPrice) / priceScale).ToString("f" + pricePrecision));

            long downPrice = (long)recordItem.GetItem(20029).GetInt64(0);
            candle.DownPrice = Int32.MaxValue - 4369 == downPrice ? Int32.MaxValue - 4369 : Convert.ToDecimal((Convert.ToDecimal(downPrice) / priceScale).ToString("f" + pricePrecision));

            candle.SettlePrice = Convert.ToDecimal((Convert.ToDecimal((long)recordItem.GetItem(27).GetInt64(0)) / priceScale).ToString("f" + pricePrecision));

            // For CITIC bond futures, all four OHLC prices are replaced with the settlement price.
            if (snapshot != null && MarketCodeConstant.IsCITICBondFutures(snapshot.MarketCode))
            {
                candle.ClosePrice = candle.SettlePrice;
                candle.OpenPrice = candle.SettlePrice;
                candle.HighPrice = candle.SettlePrice;
                candle.LowPrice = candle.SettlePrice;
            }
            // CCI futures report zero position and zero volume in candles.
            if (snapshot != null && MarketCodeConstant.IsCCIFutures(snapshot.Mic))
            {
                candle.Position = 0;
                candle.Amount = 0;
            }
            candle.PreClosePrice = Convert.ToDecimal((Convert.ToDecimal((long)recordItem.GetItem(140).GetInt64(0)) / priceScale).ToString("f" + pricePrecision));
            // Turnover ratio is in hundredths.
            candle.TurnoverRatio = Convert.ToDecimal(recordItem.GetItem(97).GetInt32(0)) / DefaultPercentageScale;
            return candle;
        }

        /// <summary>
        /// 逐笔成交
        /// </summary>
        /// <param name="tranRecord"></param>
        /// <param name="snapshot">客户端可能没有订阅快照</param>
        /// <param name="isFuture">期货或期权</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TickInfo ParseToTick(this IRecord tranRecord, QuoteSnapshot snapshot, bool isFuture)
        {
            // With a null snapshot the defaults are scale 1000, precision 2 and divisor 100, every
            // market flag stays false, and PreClosePrice is not assigned.
            int changeScale = DefaultPercentageScale;
            int priceScale = DefaultPriceScale; // 默认为1000
            int pricePrecision = DefaultPrecision; //价格的小数点个数

            bool isCJFX = false;
            bool isFXCFES = false;
            bool isFXSWAP = false;
            bool isBONDCFES = false;
            bool isMMCFES = false;
            bool isMMCFESBuyBack = false;
            bool isCCIFutures = false;
            TickInfo tickInfo = new TickInfo();
            if (snapshot != null)
            {
                if (snapshot.MarketCode != null)
                {
                    // Market flags here are tested on MarketCode, except CCI futures, which is
                    // tested on Mic; ParseToProduct tests most of them on Mic.
                    isFXCFES = MarketCodeConstant.IsFXCFES(snapshot.MarketCode);
                    isCJFX = MarketCodeConstant.IsCJFX(snapshot.MarketCode);
                    isFXSWAP = MarketCodeConstant.IsFwdForeignExchange(snapshot.MarketCode);
                    isBONDCFES = MarketCodeConstant.IsBONDCFES(snapshot.MarketCode);
                    isMMCFES = MarketCodeConstant.IsMMCFES(snapshot.MarketCode); //货币市场精度也扩展到4
                    isMMCFESBuyBack = MarketCodeConstant.IsMMCFESBuyBack(snapshot.MarketCode);
                }

                if (snapshot.Mic != null)
                {
                    isCCIFutures = MarketCodeConstant.IsCCIFutures(snapshot.Mic);
                }

                if (snapshot.MarketInfo != null)
                {
                    if (snapshot.MarketInfo.PriceScale != 0)
                    {
                        priceScale = snapshot.MarketInfo.PriceScale;
                    }
                    pricePrecision = snapshot.MarketInfo.PricePrecision;
                }
                if (isFXCFES)
                {
                    pricePrecision = snapshot.TickSize;
                }
                if (isCJFX)
                {
                    pricePrecision = snapshot.TickSize;
                }

                if (isBONDCFES || isMMCFES)
                {
                    pricePrecision = 4;
                }
                // The volume divisor follows the same rule as in ParseToCandle, including 100 for
                // a lot size of 0.
                changeScale = (MarketCodeConstant.IsFutureOrOptionData(snapshot.Mic) || MarketCodeConstant.IsHKData(snapshot.Mic)) ? 1 : snapshot.SharesPerHand;

                if (changeScale == 0)
                {
                    changeScale = DefaultPercentageScale;
                }

                // Previous close is chosen as follows. FX swaps and money-market buy-backs take
                // BusinessFinalPrice from the first best-price entry with BusinessType 1, or leave
                // it unset if there is none. Other FXCFES use the snapshot's BusinessFinalPrice,
                // and CCI futures use previous settlement. Futures and options prefer a non-zero
                // previous settlement; everything else uses PreClose.
                if (isFXCFES)
                {
                    if (isFXSWAP)
                    {
                        ExchangeBestPriceData dataItem = snapshot.BestPriceDataGroup?.FirstOrDefault(item => item != null && item.BusinessType == 1);
                        if (dataItem != null)
                        {
                            tickInfo.PreClosePrice = dataItem.BusinessFinalPrice;//昨收
                        }
                    }
                    else
                    {
                        tickInfo.PreClosePrice = snapshot.BusinessFinalPrice;//昨收
                    }
                }
                else if (isMMCFESBuyBack)
                {
                    ExchangeBestPriceData dataItem = snapshot.BestPriceDataGroup?.FirstOrDefault(item => item != null && item.BusinessType == 1);
                    if (dataItem != null)
                    {
                        tickInfo.PreClosePrice = dataItem.BusinessFinalPrice;
                    }
                }
                else if (isCCIFutures)
                {
                    tickInfo.PreClosePrice = snapshot.PreSettlementPrice;
                }
                else
                {
                    tickInfo.PreClosePrice = (MarketCodeConstant.IsFutureOrOptionData(snapshot.Mic) && 0 != snapshot.PreSettlementPrice) ? snapshot.PreSettlementPrice : snapshot.PreClose;
                }
            }
            tickInfo.Date = Convert.ToInt32(tranRecord.GetItem(20041).GetInt32(0)); // 日期
            tickInfo.Time = Convert.ToInt32(tranRecord.GetItem(20014).GetInt32(0)); // 时间

            //如果逐笔成交日期为0 ,则补全日期用于时间计算
            if (tickInfo.Date == 0)
            {
                if (snapshot != null && snapshot.MarketDate > 0)
                {
                    tickInfo.Date = snapshot.MarketDate;
                }
                else
                {
                    // When neither the record nor the snapshot supplies a date, today's local date
                    // is used, built as year * 10000 + month * 100 + day.
                    tickInfo.Date = DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;
                }
            }
            try
            {
                // Date is split as yyyyMMdd and Time as HHmmssfff, so 93015250 gives 9 h, 30 min,
                // 15 s and 250 ms. Invalid parts make the constructor throw; the error is logged
                // and DateTime keeps its previous value.
                tickInfo.DateTime = new DateTime(tickInfo.Date / 10000, tickInfo.Date / 100 % 100, tickInfo.Date % 100, (int)(tickInfo.Time / 10000000), (int)(tickInfo.Time / 100000 % 100), (int)(tickInfo.Time / 1000 % 100), (int)(tickInfo.Time % 1000));
            }
            catch (Exception e)
            {
                QuoteAdapterLogger.Logger.LogError($"ParseToTick error,date = {tickInfo.Date},time = {tickInfo.Time},error={e}");
            }
            tickInfo.No = Convert.ToInt32(tranRecord.GetItem(107).GetInt32(0));
            // The trade price is trimmed with the "F" + precision format, so raw 10512 at scale
            // 1000 and precision 2 gives 10.51.
            string dataFormatString = $"F{pricePrecision.ToString()}";
            tickInfo.Price = Convert.ToDecimal((Convert.ToDecimal((long)tranRecord.GetItem(44).GetInt64(0)) / priceScale).ToString(dataFormatString));
            // When the caller's isFuture flag is set, volume stays raw; otherwise it is divided by
            // the divisor without rounding. Position is always divided by the divisor in integer
            // arithmetic, which truncates.
            tickInfo.Amount = isFuture ? (decimal)tranRecord.GetItem(387).GetInt64(0) : Convert.ToDecimal(tranRecord.GetItem(387).GetInt64(0)) / changeScale;
            tickInfo.Balance = Convert.ToInt64(tranRecord.GetItem(8504).GetInt64(0));
            tickInfo.Count = tranRecord.GetItem(8503).GetInt32(0);
            tickInfo.Direction = (DealDirection)tranRecord.GetItem(109).GetInt32(0);
            tickInfo.Position = Convert.ToInt64(((long)tranRecord.GetItem(95).GetInt64(0)) / changeScale);
            // Change is measured against the PreClosePrice chosen at the start.
            tickInfo.Change = tickInfo.Price - tickInfo.PreClosePrice;
            // CCI futures zero volume and position after all other fields are set.
            if (isCCIFutures)
            {
                tickInfo.Amount = Decimal.Zero;
                tickInfo.Position = 0;
            }
            return tickInfo;
        }

        /// <summary>
        /// 解析静态信息
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MarketInfo ParseToMarketInfo(this IRecord record)
        {
            // PriceScale from item 20024 and PricePrecision from item 71 are the values that the
            // snapshot parsers later read through MarketInfo; TradeSections is an empty list when
            // group 20025 is absent.
            MarketInfo marketInfo = new MarketInfo();
            marketInfo.BlockCode = record.GetItem(167).GetString(0); // 板块代码
            marketInfo.Name = record.GetItem(20023).GetString(0); // 名称
            marketInfo.PriceScale = Convert.ToInt32(record.GetItem(20024).GetInt32(0));
            marketInfo.PricePrecision = Convert.ToInt32(record.GetItem(71).GetInt32(0)); // 价格精度
            marketInfo.InitDate = Convert.ToInt32(record.GetItem(75).GetInt32(0)); // 初始日期
            IGroup ruleGroup = record.GetGroup(20025); // 交易时间组
            marketInfo.TradeSections = new List<TradeSection>();
            if (ruleGroup != null)
            {
                IRecord ruleItem = null;
                TradeSection tempRule = null;
                for (int i = 0; i < ruleGroup.RecordCount; i++)
                {
                    ruleItem = ruleGroup.GetRecord(i);
                    tempRule = new TradeSection();
                    tempRule.OpenTime = Convert.ToInt32(ruleItem.GetItem(20026).GetInt32(0));
                    tempRule.CloseTime = Convert.ToInt32(ruleItem.GetItem(20027).GetInt32(0));
                    tempRule.OpenMinutes = (int)ruleItem.GetItem(74).GetInt32(0);
                    tempRule.CloseMinutes = (int)ruleItem.GetItem(76).GetInt32(0);
                    marketInfo.TradeSections.Add(tempRule);
                }
            }
            return marketInfo;
        }


        /// <summary>
        /// 解析服务器信息
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ServerInfo ParseToServerInfo(this IRecord record)
        {
            // Server name, time and init date come from the top-level record, and each record of
            // group 20052 adds one MarketInfo with Mic, name, init date, times and init flag.
            ServerInfo si = new ServerInfo();
            si.Name = record.GetItem(20007).GetString(0); // 名称
            si.SrvTime = (long)record.GetItem(20008).GetInt64(0); // 服务器时间
            si.SrvDate = (long)record.GetItem(55104).GetInt64(0); // 服务器初始化日期

            si.Exchanges = new List<MarketInfo>();
            IGroup grpRule = record.GetGroup(20052); // 市场信息结构组    
            if (grpRule != null)
            {
                MarketInfo exchange = null;
                IRecord subRecord = null;
                for (int i = 0; i < grpRule.RecordCount; i++)
                {
                    subRecord = grpRule.GetRecord(i);
                    exchange = new MarketInfo();
                    exchange.Mic = subRecord.GetItem(20018).GetString(0); // 交易所        
                    exchange.Name = subRecord.GetItem(20019).GetString(0); // 交易所名称        
                    exchange.InitDate = (int)subRecord.GetItem(75).GetInt32(0); // 初始化日期        
                    exchange.BusinessTime = (int)subRecord.GetItem(20014).GetInt32(0);
                    exchange.Time = (int)subRecord.GetItem(20146).GetInt32(0);
                    exchange.InitFlag = (int)subRecord.GetItem(22016).GetInt32(0); // 服务器初始化标志    
                    si.Exchanges.Add(exchange);
                }
            }

            return si;
        }

        /// <summary>
        /// 解析服务器信息
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ServerInfo ParseToSecTypeServerInfo(this IRecord record)
        {
            ServerInfo si = new ServerInfo();
            si.Name = record.GetItem(20007).GetString(0); // 名称
            si.SrvTime = (long)record.GetItem(20008).GetInt64(0); // 服务器时间
            si.SrvDate = (long)record.GetItem(55104).GetInt64(0); // 服务器初始化日期
            // Every MarketInfo from group 20030 gets the record-level Mic and an InitDate taken
            // from SrvDate; Convert.ToInt32 throws OverflowException if SrvDate does not fit in an
            // int.
            string sic = record.GetItem(20018).GetString(0); // 市场标识代码
            si.Exchanges = new List<MarketInfo>();
            IGroup grpRule = record.GetGroup(20030); // 市场信息结构组
            if (grpRule != null)
            {
                MarketInfo exchange = null;
                IRecord subRecord = null;
                for (int i = 0; i < grpRule.RecordCount; i++)
                {
                    subRecord = grpRule.GetRecord(i);
                    exchange = new MarketInfo();
                    exchange.MarketCode = subRecord.GetItem(167).GetString(0);
                    exchange.Mic = sic;
                    exchange.InitDate = Convert.ToInt32(si.SrvDate);
                    si.Exchanges.Add(exchange);
                }
            }

            return si;
        }

        /// <summary>
        /// 订阅产品结果的解析
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SubscribeResultInfo ParseToSubscribeReceiveInfo(this IRecord record)
        {
            SubscribeResultInfo srInfo = new SubscribeResultInfo();
            // Item 13 serves as both status and subscribe type: 0 means success and any other
            // value means error, and the same number is cast to SubscribeType.
            uint canceltype = record.GetItem(13).GetInt32(0);
            srInfo.RequestStatus = canceltype == 0 ? RequestMessage.StatusEnum.Success : RequestMessage.StatusEnum.Error;
            srInfo.SubscribeType = (SubscribeType)(int)canceltype;
            srInfo.ProdGroups = new List<SubscribeResultInfo.ProdInfo>();
            IGroup prodGroup = record.GetGroup(20030);
            if (prodGroup != null)
            {
                SubscribeResultInfo.ProdInfo pInfo = null;
                IRecord subRecord = null;
                for (int i = 0; i < prodGroup.RecordCount; i++)
                {
                    subRecord = prodGroup.GetRecord(i);

                    pInfo = new SubscribeResultInfo.ProdInfo();
                    pInfo.ProdCode = subRecord.GetItem(48).GetString(0);
                    pInfo.MarketCode = subRecord.GetItem(167).GetString(0);
                    // Per-product error numbers are copied raw, one ProdInfo per record of group
                    // 20030.
                    pInfo.ErrorNo = (int)subRecord.GetItem(20016).GetInt32(0);
                    srInfo.ProdGroups.Add(pInfo);
                }
            }

            return srInfo;
        }

        /// <summary>
        /// 图文推送公告
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static NoticeInfo ParseToNoticeInfo(this IRecord record)
        {
            NoticeInfo noticeInfo = new NoticeInfo();
            // NoticeType comes from item 55313, and each non-null record of group 55316 adds one
            // NewsInfo with its type and content.
            noticeInfo.NoticeType = record.GetItem(55313).GetInt32(0);
            noticeInfo.NewsInfos = new List<NewsInfo>();
            IGroup ruleGroup = record.GetGroup(55316);
            if (ruleGroup != null)
            {
                NewsInfo item = null;
                IRecord subRecord = null;
                for (int i = 0; i < ruleGroup.RecordCount; i++)
                {
                    item = new NewsInfo();
                    subRecord = ruleGroup.GetRecord(i);
                    if (subRecord != null)
                    {
                        item.NewsType = subRecord.GetItem(55315).GetInt32(0); // 新闻类型
                        item.NewsContent = subRecord.GetItem(55317).GetString(0); // 新闻内容
                        noticeInfo.NewsInfos.Add(item);
                    }
                }
                // After the loop, the last fetched record is disposed and the reference is
                // cleared.
                subRecord?.Dispose();
                subRecord = null;
            }

            return noticeInfo;
        }

        /// <summary>
        /// Parses pre-market and post-market data for one product into a new QuotePrePostSnapshot;
        /// the stored snapshot is only read, for name, scale, precision and lot size.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static QuotePrePostSnapshot ParseToPrePostSnapshot(this IRecord record)
        {
            string sCode = record.GetItem(48).GetString(0); // 产品代码
            string marketCode = record.GetItem(167).GetString(0);
            QuoteSnapshot frontProd = QuoteDataStore.GetQuoteSnapshot(marketCode, sCode);
            // Scale and precision come from the stored snapshot's MarketInfo and fall back to 1
            // and 3 when there is no snapshot, no MarketInfo or a zero value; the name is null
            // when no snapshot is stored.
            int priceScale = frontProd == null || null == frontProd.MarketInfo || 0 == frontProd.MarketInfo.PriceScale ? 1 : frontProd.MarketInfo.PriceScale;
            int precision = frontProd == null || null == frontProd.MarketInfo || 0 == frontProd.MarketInfo.PricePrecision ? 3 : frontProd.MarketInfo.PricePrecision;

            QuotePrePostSnapshot prePost = new QuotePrePostSnapshot();
            prePost.ProdCode = sCode;
            prePost.MarketCode = marketCode;
            prePost.Name = frontProd?.Name;

            prePost.PrePostDate = Convert.ToInt32(record.GetItem(20367).GetInt32(0));
            prePost.PrePostTime = Convert.ToInt32(record.GetItem(98).GetInt32(0));
            prePost.PrePostTradeMin = Convert.ToInt32(record.GetItem(55319).GetInt32(0));

            string[] formats = { "yyyyMMddHHmmssfff" };
            // Date and nine-digit padded time form yyyyMMddHHmmssfff, as in ParseToProduct; on
            // failure DateTime is left unset.
            if (DateTime.TryParseExact(prePost.PrePostDate.ToString() + prePost.PrePostTime.ToString().PadLeft(9, '0')
                                       , formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime marketTime))
            {
                prePost.DateTime = marketTime;
            }

            long lastPrice = Convert.ToInt64((long)record.GetItem(21014).GetInt64(0));
            // Each price keeps the marker Int32.MaxValue - 4369 unscaled and is otherwise raw /
            // priceScale rounded half away from zero: raw 10512 with scale 1 stays 10512, and with
            // scale 1000 and precision 3 it gives 10.512.
            prePost.PreLastPrice = lastPrice == Int32.MaxValue - 4369 ? lastPrice : Math.Round(Convert.ToDecimal(lastPrice) / priceScale, precision, MidpointRounding.AwayFromZero); // 最新价

            long prevClosePrice = Convert.ToInt64((long)record.GetItem(21028).GetInt64(0));
            prePost.PrePrevClosePrice = prevClosePrice == Int32.MaxValue - 4369 ? prevClosePrice : Math.Round(Convert.ToDecimal(prevClosePrice) / priceScale, precision, MidpointRounding.AwayFromZero); // 昨收价

            long avgPrice = Convert.ToInt64((long)record.GetItem(21016).GetInt64(0));
            prePost.PreAvgPrice = avgPrice == Int32.MaxValue - 4369 ? avgPrice : Math.Round(Convert.ToDecimal(avgPrice) / priceScale, precision, MidpointRounding.AwayFromZero); // 均价

            long highPrice = Convert.ToInt64((long)record.GetItem(21026).GetInt64(0));
            prePost.PreHighPrice = highPrice == Int32.MaxValue - 4369 ? highPrice : Math.Round(Convert.ToDecimal(highPrice) / priceScale, precision, MidpointRounding.AwayFromZero); // 最高价

            long lowPrice = Convert.ToInt64((long)record.GetItem(21024).GetInt64(0));
            prePost.PreLowPrice = lowPrice == Int32.MaxValue - 4369 ? lowPrice : Math.Round(Convert.ToDecimal(lowPrice) / priceScale, precision, MidpointRounding.AwayFromZero); // 最低价

            long change = Convert.ToInt64((long)record.GetItem(21020).GetInt64(0));
            prePost.PreChange = change == Int32.MaxValue - 4369 ? change : Math.Round(Convert.ToDecimal(change) / priceScale, precision, MidpointRounding.AwayFromZero); // 涨跌额

            long changePct = Convert.ToInt64((int)record.GetItem(21022).GetInt32(0));
            // Change percentages are in hundredths, so raw 150 gives 1.5.
            prePost.PreChangePct = Convert.ToDecimal(changePct) / DefaultPercentageScale; // 涨跌幅

            // Volumes are divided by the stored snapshot's lot size, or by 1 when no snapshot is
            // stored, and rounded half away from zero; balances stay raw.
            int sharesPerHand = frontProd?.SharesPerHand ?? 1;
            long amount = Convert.ToInt64((long)record.GetItem(55401).GetInt64(0));
            prePost.PreAmount = Math.Round(Convert.ToDecimal(amount) / sharesPerHand, MidpointRounding.AwayFromZero); // 成交量/份额

            long balance = Convert.ToInt64((long)record.GetItem(21018).GetInt64(0));
            prePost.PreBalance = Convert.ToDecimal(balance); // 成交额

            long postLastPrice = Convert.ToInt64((long)record.GetItem(21015).GetInt64(0));
            prePost.PostLastPrice = postLastPrice == Int32.MaxValue - 4369 ? postLastPrice : Math.Round(Convert.ToDecimal(postLastPrice) / priceScale, precision, MidpointRounding.AwayFromZero); // 最新价

            long prePrevClosePrice = Convert.ToInt64((long)record.GetItem(21029).GetInt64(0));
            prePost.PostPrevClosePrice = prePrevClosePrice == Int32.MaxValue - 4369 ? prePrevClosePrice : Math.Round(Convert.ToDecimal(prePrevClosePrice) / priceScale, precision, MidpointRounding.AwayFromZero); // 昨收价

            long postAvgPrice = Convert.ToInt64((long)record.GetItem(21017).GetInt64(0));
            prePost.PostAvgPrice = postAvgPrice == Int32.MaxValue - 4369 ? postAvgPrice : Math.Round(Convert.ToDecimal(postAvgPrice) / priceScale, precision, MidpointRounding.AwayFromZero); // 均价

            long preHighPrice = Convert.ToInt64((long)record.GetItem(21027).GetInt64(0));
            prePost.PostHighPrice = preHighPrice == Int32.MaxValue - 4369 ? preHighPrice : Math.Round(Convert.ToDecimal(preHighPrice) / priceScale, precision, MidpointRounding.AwayFromZero); // 最高价

            long preLowPrice = Convert.ToInt64((long)record.GetItem(21025).GetInt64(0));
            prePost.PostLowPrice = preLowPrice == Int32.MaxValue - 4369 ? preLowPrice : Math.Round(Convert.ToDecimal(preLowPrice) / priceScale, precision, MidpointRounding.AwayFromZero); // 最低价

            long preChange = Convert.ToInt64((long)record.GetItem(21021).GetInt64(0));
            prePost.PostChange = preChange == Int32.MaxValue - 4369 ? preChange : Math.Round(Convert.ToDecimal(preChange) / priceScale, precision, MidpointRounding.AwayFromZero); // 涨跌额

            int preChangePct = (int)record.GetItem(21023).GetInt32(0);
            prePost.PostChangePct = Convert.ToDecimal(preChangePct) / DefaultPercentageScale; // 涨跌幅
            long postAmount = Convert.ToInt64((long)record.GetItem(55402).GetInt64(0));
            prePost.PostAmount = Math.Round(Convert.ToDecimal(postAmount) / sharesPerHand, MidpointRounding.AwayFromZero); // 成交量/份额
            prePost.PostBalance = Convert.ToDecimal((long)record.GetItem(21019).GetInt64(0)); // 成交额
            // TradeStatus is a direct cast of item 20060 to PrePostTradeStatus.
            prePost.TradeStatus = (PrePostTradeStatus)(int)record.GetItem(20060).GetInt32(0);
            return prePost;
        }
        /// <summary>
        /// 市场波动调节机制行情
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HkvcmSnap ParseToHkvcmSnapshot(this IRecord record)
        {
            string sCode = record.GetItem(48).GetString(0); // 产品代码
            string marketCode = record.GetItem(167).GetString(0);
            QuoteSnapshot frontProd = QuoteDataStore.GetQuoteSnapshot(marketCode, sCode);
            // Same scale and precision fallback as ParseToPrePostSnapshot: 1 and 3 without a
            // usable stored MarketInfo.
            int priceScale = frontProd == null || null == frontProd.MarketInfo || 0 == frontProd.MarketInfo.PriceScale ? 1 : frontProd.MarketInfo.PriceScale;
            int precision = frontProd == null || null == frontProd.MarketInfo || 0 == frontProd.MarketInfo.PricePrecision ? 3 : frontProd.MarketInfo.PricePrecision;

            HkvcmSnap hkvcmSnap = new HkvcmSnap() { ProdCode = sCode, MarketCode = marketCode };
            hkvcmSnap.Name = frontProd?.Name;
            hkvcmSnap.Status = (int)record.GetItem(20289).GetInt32(0);
            // Reference and limit prices are scaled and rounded half away from zero; status and
            // the start, end and data times are copied as raw integers.
            hkvcmSnap.ReferencePrice = Math.Round(Convert.ToDecimal((long)record.GetItem(20291).GetInt64(0)) / priceScale, precision, MidpointRounding.AwayFromZero);
            hkvcmSnap.UpPrice = Math.Round(Convert.ToDecimal((long)record.GetItem(20028).GetInt64(0)) / priceScale, precision, MidpointRounding.AwayFromZero);
            hkvcmSnap.DownPrice = Math.Round(Convert.ToDecimal((long)record.GetItem(20029).GetInt64(0)) / priceScale, precision, MidpointRounding.AwayFromZero);
            int startTime = (int)record.GetItem(20292).GetInt32(0);
            int endTime = (int)record.GetItem(20293).GetInt32(0);
            int dataTime = (int)record.GetItem(10178).GetInt32(0);
            hkvcmSnap.StartTime = startTime;
            hkvcmSnap.EndTime = endTime;
            hkvcmSnap.DataTime = dataTime;
            return hkvcmSnap;
        }
        /// <summary>
        /// 收市竞价行情
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HkcasSnap ParseToHkcasSnapshot(this IRecord record)
        {
            string sCode = record.GetItem(48).GetString(0); // 产品代码
            string marketCode = record.GetItem(167).GetString(0);
            QuoteSnapshot frontProd = QuoteDataStore.GetQuoteSnapshot(marketCode, sCode);
            // Same scale and precision fallback as the other auction and pre/post parsers.
            int priceScale = frontProd == null || null == frontProd.MarketInfo || 0 == frontProd.MarketInfo.PriceScale ? 1 : frontProd.MarketInfo.PriceScale;
            int precision = frontProd == null || null == frontProd.MarketInfo || 0 == frontProd.MarketInfo.PricePrecision ? 3 : frontProd.MarketInfo.PricePrecision;

            HkcasSnap hkcasSnap = new HkcasSnap() { ProdCode = sCode, MarketCode = marketCode, Name = frontProd?.Name };
            hkcasSnap.Status = (int)record.GetItem(20289).GetInt32(0);
            hkcasSnap.PopcPrice = Math.Round(Convert.ToDecimal((long)record.GetItem(20039).GetInt64(0)) / priceScale, precision, MidpointRounding.AwayFromZero);
            // Volume from item 20040 and amount from item 95 are kept unscaled.
            hkcasSnap.SVol = Convert.ToDecimal((long)record.GetItem(20040).GetInt64(0));
            hkcasSnap.ReferencePrice = Math.Round(Convert.ToDecimal((long)record.GetItem(20291).GetInt64(0)) / priceScale, precision, MidpointRounding.AwayFromZero);
            hkcasSnap.UpPrice = Math.Round(Convert.ToDecimal((long)record.GetItem(20028).GetInt64(0)) / priceScale, precision, MidpointRounding.AwayFromZero);
            hkcasSnap.DownPrice = Math.Round(Convert.ToDecimal((long)record.GetItem(20029).GetInt64(0)) / priceScale, precision, MidpointRounding.AwayFromZero);
            hkcasSnap.Amount = Convert.ToDecimal((long)record.GetItem(95).GetInt64(0));
            hkcasSnap.OrdImbDirection = record.GetItem(20290).GetString(0);
            int dataTime = (int)record.GetItem(10178).GetInt32(0);
            hkcasSnap.DataTime = dataTime;
            // Only status 3 sets PosUpperBidPrice and PosLowAskPrice, from the limit prices;
            // otherwise they keep their defaults. PosLowBidPrice and PosUpperAskPrice are read
            // from the record in every case.
            if (hkcasSnap.Status == 3)
            {
                hkcasSnap.PosUpperBidPrice = hkcasSnap.UpPrice;
                hkcasSnap.PosLowAskPrice = hkcasSnap.DownPrice;
            }
            hkcasSnap.PosLowBidPrice = Math.Round(Convert.ToDecimal((long)record.GetItem(22041).GetInt64(0)) / priceScale, precision, MidpointRounding.AwayFromZero);
            hkcasSnap.PosUpperAskPrice = Math.Round(Convert.ToDecimal((long)record.GetItem(22042).GetInt64(0)) / priceScale, precision, MidpointRounding.AwayFromZero);
            hkcasSnap.MarketStatus = (int)record.GetItem(55256).GetInt32(0);
            return hkcasSnap;
        }
    }
}
