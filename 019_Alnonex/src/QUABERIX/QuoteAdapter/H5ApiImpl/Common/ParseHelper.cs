/*
 * Converts objects from the H5 market-data API into the adapter's own models: a whole-market
 * reference list, per-instrument QuoteSnapshot updates for futures, spot, the XSHO-style market,
 * options and the NEEQ board, a lighter real-time update, and flat copies of several interbank
 * bond quote types. The parsers that return a QuoteSnapshot share one static cache, cachedData,
 * which must be assigned before any of them runs. Each looks up the existing snapshot by market
 * and product code, creates a blank one when none is found, and then overwrites prices, volumes,
 * status and the bid/offer ladder; all but the real-time one also fill in market metadata through
 * UpdateMarketInfo. Three of them clone the snapshot first, so that outside the All updating mode
 * an unchanged result comes back as null. The interbank converters touch no shared state and build
 * a new object on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Alnonex.Framework.Communication;
using QUABERIX.Common.Models;
using System.Globalization;
using QUABERIX.QuoteAdapter.QuoteCommon;
using QUABERIX.QuoteAdapter.QuoteCommon.Common;
namespace QUABERIX.QuoteAdapter.H5ApiImpl.Common
{
    /// <summary>
    /// Static holder of extension methods. Its only state is cachedData and _locker, both static
    /// and so shared by every caller in the process.
    /// </summary>
    internal static class ParseHelper
    {
        /// <summary>
        /// Quote cache read by every QuoteSnapshot parser and by UpdateMarketInfo. It starts null
        /// and is never assigned here, so it must be set before the first parse call, because those
        /// calls read it directly.
        /// </summary>
        internal static QuoteData cachedData = null;

        #region 行情服务器->行情参考
        /// <summary>
        /// Builds a new MarketSnap from a market overview, with one QuoteSnapshot per instrument
        /// index from 0 to TotalCount - 1. Nothing is read from or written to cachedData. With
        /// TotalCount 0 the product group is an empty list, not null.
        /// </summary>
        public static MarketSnap ParseToMarketReference(this IMarketOverview mktOverView)
        {
            MarketSnap marketReference = new MarketSnap();
            // The snapshot's MIC comes from the market number alone, while each product below gets
            // a market code that also depends on its own CodeType.
            marketReference.MicAbbr = HqTypeCodeHelper.GetMarketMicByNo(mktOverView.MarketType);
            marketReference.ProductGrp = new List<QuoteSnapshot>();
            // InitDate and MarketDate both take the overview's TradeDate. Every product later
            // copies MarketDate, so the whole list shares one trading day.
            marketReference.InitDate = mktOverView.TradeDate;
            marketReference.MarketDate = mktOverView.TradeDate;
            IStockInitInfo stockInitInfo = null;
            // TotalCount is read once into ii, so the loop bound is fixed for the whole loop. The
            // same stockInitInfo variable is reused for each index.
            for (int i = 0, ii = mktOverView.TotalCount; i < ii; i++)
            {
                QuoteSnapshot refProd = new QuoteSnapshot();

                stockInitInfo = mktOverView.GetStockInitInfo(i);
                // Codes are stored upper-cased, so a code received as "abc" is listed as "ABC".
                refProd.ProdCode = stockInitInfo.StockCode.ToUpper();
                refProd.Name = stockInitInfo.StockName;
                // Unlike the snapshot-level MIC above, the product's market code is built from the
                // market number together with the stock's CodeType.
                refProd.MarketCode = HqTypeCodeHelper.GetMarketMicTypeCodeByNo(mktOverView.MarketType, stockInitInfo.CodeType);
                refProd.PreClose = stockInitInfo.PrevPrice;
                // For the reference list the change base is the previous close. The futures, XSHO
                // and option parsers below use the previous settlement price instead.
                refProd.ChangeBasePrice = refProd.PreClose;
                // The pinyin initials are computed from Name, so Name has to be assigned on the
                // line before.
                refProd.PinYinSpelling = PinYin.GetFirstPinyin(refProd.Name);
                // Relies on MarketDate having been set on the parent snapshot before the loop
                // started.
                refProd.MarketDate = marketReference.MarketDate;

                marketReference.ProductGrp.Add(refProd);
            }
            // An overview with no stocks still returns a snapshot with its MIC and dates filled
            // in.
            return marketReference;
        }
        #endregion


        #region H5 API 行情数据解析

        /// <summary>
        /// 解析 期货 行情数据
        /// </summary>
        /// <param name="stockInfo">行情数据接口</param>
        /// <returns></returns>
        public static QuoteSnapshot ParseToFutureData(this IStockInfo stockInfo,SnapUpdatingMode updatingMode= SnapUpdatingMode.All)
        {

            //initInfo
            IStockInitInfo stockInitInfo = stockInfo.GetInItInfo();

            // The futures parser runs in stages that depend on each other: lookup or create, then
            // market info, then simple-quote fields, then the ladder, then the unchanged check.
            // The futures market code comes from the market number only, while the spot parser
            // also mixes in CodeType. Which form the code takes decides whether UpdateMarketInfo
            // finds a dot to split on.
            string prodCode = stockInitInfo.StockCode;
            string marketCode = HqTypeCodeHelper.GetMarketMicByNo(stockInitInfo.MarketType);

            // The lookup key is the pair (marketCode, prodCode). When a snapshot is found, it is
            // the object that every later assignment in this method modifies.
            var snapProd = cachedData.GetQuoteSnapshot(marketCode, prodCode);

            //记录原始值：
            QuoteSnapshot snapProdOld = null;
            // The clone must be taken before any field is touched. The final Compare checks the
            // updated snapshot against this copy, and a copy taken later would match it trivially.
            // For a newly created snapshot the copy stays null.
            if (snapProd != null)
                snapProdOld = snapProd.Clone();

            //不存在的行情则创建
            if (snapProd == null)
            {
                // A new snapshot gets only its identity and name fields here, and its prices stay
                // at their defaults until a simple quote arrives. This method does not put it into
                // cachedData itself.
                snapProd = new QuoteSnapshot();
                snapProd.ProdCode = prodCode;
                snapProd.Name = stockInitInfo.StockName;
                snapProd.MarketCode = marketCode;
                snapProd.PinYinSpelling = PinYin.GetFirstPinyin(snapProd.Name);
            }

            //更新市场信息
            ParseHelper.UpdateMarketInfo(snapProd);

            //SimpleQuoteInfo:
            ISimpleQuote simpleQuote = stockInfo.GetSimpleQuoteInfo();
            // Each block below runs only when the API supplied that part. A missing simple quote
            // leaves all price, volume, time and status fields at their previous values.
            if (simpleQuote != null)
            {
                // Despite its name, sharePerHand holds the market's price precision and is used as
                // the decimal count of the averaged price. With no MarketInfo it defaults to 2,
                // which gives the format "F2".
                var sharePerHand = snapProd.MarketInfo == null ? 2 : snapProd.MarketInfo.PricePrecision;

                // Convert.ToInt32 throws OverflowException if the timestamp is outside the int
                // range, and that exception ends the whole parse.
                int time = Convert.ToInt32(simpleQuote.Timestamp);
                snapProd.TimeStamp = time;
                string[] format = { "yyyyMMddHHmmssfff" };
                // MarketDate padded to eight digits plus TimeStamp padded to nine gives the
                // seventeen characters that yyyyMMddHHmmssfff needs. A timestamp of 93000500
                // becomes "093000500", which is 09:30:00.500. If MarketDate is zero or not a valid
                // yyyyMMdd value, the parse fails and DataTime keeps its old value.
                if (DateTime.TryParseExact(snapProd.MarketDate.ToString().PadLeft(8, '0') + snapProd.TimeStamp.ToString().PadLeft(9, '0'),
                    format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var tradeTime))
                {
                    snapProd.DataTime = tradeTime;
                }

                //处理返回类型
                snapProd.TradeMinutes = simpleQuote.CurrentMinute;
                snapProd.DownPrice = simpleQuote.DownPrice;
                // SharesPerHand is overwritten from Hand on every update. A zero Hand is replaced
                // by 100 a few lines further down.
                snapProd.SharesPerHand = simpleQuote.Hand;
                snapProd.HighPrice = simpleQuote.HighPrice;
                snapProd.LastPrice = simpleQuote.LastPrice;
                snapProd.LowPrice = simpleQuote.LowPrice;
                snapProd.OpenPrice = simpleQuote.OpenPrice;
                snapProd.PreClose = simpleQuote.PrevPrice;
                snapProd.UpPrice = simpleQuote.UpPrice;
                snapProd.NationDebetRatio = simpleQuote.NationDebetRatio;
                snapProd.SettlementPrice = simpleQuote.JieSuanPrice;
                snapProd.PreSettlementPrice = simpleQuote.PreJieSuanPrice;
                snapProd.Position = simpleQuote.Position;
                // Futures measure change against the previous settlement price rather than the
                // previous close, and this base must be set after PreSettlementPrice is assigned.
                snapProd.ChangeBasePrice = snapProd.PreSettlementPrice;
                snapProd.Tradingphasecode = simpleQuote.Tradingphasecode;
                // Only status codes 0, 1 and 3 are mapped. Any other value leaves TradeStatus as
                // it was, which for a cached snapshot means its previous state.
                switch (simpleQuote.StockStatus)
                {
                    case 0://停牌
                        snapProd.TradeStatus = TradeStatus.Suspended;
                        break;
                    case 1://正常
                        snapProd.TradeStatus = TradeStatus.Trading;
                        break;
                    case 3://闭市
                        snapProd.TradeStatus = TradeStatus.Closed;
                        break;
                }

                // Replacing a zero lot size with 100 keeps SharesPerHand non-zero for any later
                // code that divides by it.
                if (snapProd.SharesPerHand == 0)
                {
                    snapProd.SharesPerHand = 100;
                }

                //计算涨跌与涨跌幅
                if (simpleQuote.LastPrice != decimal.Zero && simpleQuote.PreJieSuanPrice != decimal.Zero)
                {
                    // Change and ChangePct are recomputed only when both the last price and the
                    // previous settlement are non-zero; otherwise the earlier values remain.
                    // Example: last 105 and pre-settlement 100 give Change 5 and ChangePct 5.00.
                    snapProd.Change = simpleQuote.LastPrice - simpleQuote.PreJieSuanPrice;
                    // The percentage is rounded to two decimals by formatting with "F2" and
                    // parsing the text back. Both steps use the current culture, so they agree on
                    // the decimal separator.
                    snapProd.ChangePct = Convert.ToDecimal(((snapProd.Change / simpleQuote.PreJieSuanPrice) * 100M).ToString("F2"));
                }

                //计算成交量成交额成交均价
                snapProd.TotalAmount = simpleQuote.Volume;
                // Futures volume is stored exactly as received, without the conversion to lots
                // that the spot parser applies.
                snapProd.TotalBalance = (decimal)simpleQuote.Amount;
                // The exchange's own average price is kept unless it is zero, in which case it is
                // derived below.
                snapProd.WAvgPrice = simpleQuote.AvgPrice;
                // new decimal(0, 0, 0, false, 1) is 0.0, and decimal equality ignores scale, so
                // this tests for a zero average price. Requiring non-zero volume also keeps the
                // division below from dividing by zero.
                if (snapProd.WAvgPrice == new decimal(0, 0, 0, false, 1) && snapProd.TotalAmount != decimal.Zero)
                {
                    // Market codes starting with XSHO have their balance-per-volume figure divided
                    // by a further 10000. Example: a balance of 2,000,000 over a volume of 20 is
                    // 100,000, which becomes 10.00 at precision 2.
                    if (snapProd.MarketCode.StartsWith("XSHO"))
                    {
                        // The rounding goes through text with "F" plus the precision, so a
                        // precision of 3 yields three decimals.
                        snapProd.WAvgPrice = Convert.ToDecimal(((snapProd.TotalBalance / snapProd.TotalAmount) / 10000).ToString("F" + sharePerHand.ToString()));
                    }
                    else
                        snapProd.WAvgPrice = Convert.ToDecimal((snapProd.TotalBalance / snapProd.TotalAmount).ToString("F" + sharePerHand.ToString()));
                }
            }

            //BidOfferInfo
            IBidOffer bidOffer = stockInfo.GetBidOffer();
            // The ladder is rebuilt from scratch on each update. When the API sends no bid/offer
            // block, the previous ladder and best prices stay as they were.
            if (bidOffer != null)
            {
                // This repeat of the lot-size default covers the case where no simple quote
                // arrived in this update.
                if (snapProd.SharesPerHand == 0)
                {
                    snapProd.SharesPerHand = 100;
                }

                // The new lists replace the snapshot's lists only at the end, so anyone still
                // holding the old lists does not see them change while these are filled.
                List<BidOfferInfo> bidInfos = new List<BidOfferInfo>();
                List<BidOfferInfo> offerInfos = new List<BidOfferInfo>();
                LevelInfo bInfo = null, oInfo = null;
                // One entry is added per level from 0 to Levels - 1. No is the zero-based level
                // index, and volumes are copied without any lot conversion.
                for (int i = 0; i < bidOffer.Levels; i++)
                {
                    bInfo = bidOffer.GetBidInfo(i);
                    bidInfos.Add(new BidOfferInfo()
                    {
                        No = i,
                        Price = bInfo.Price,
                        Amount = bInfo.Volume
                    });
                    // Level 0 is the best bid, so it also fills BuyPrice and BuySize.
                    if (i == 0 && bInfo != null)
                    {
                        snapProd.BuyPrice = bInfo.Price;
                        snapProd.BuySize = bInfo.Volume;
                    }
                }
                // The offer side mirrors the bid loop, and level 0 sets SellPrice and SellSize.
                for (int i = 0; i < bidOffer.Levels; i++)
                {
                    oInfo = bidOffer.GetOfferInfo(i);
                    offerInfos.Add(new BidOfferInfo()
                    {
                        No = i,
                        Price = oInfo.Price,
                        Amount = oInfo.Volume
                    });
                    if (i == 0 && oInfo != null)
                    {
                        snapProd.SellPrice = oInfo.Price;
                        snapProd.SellSize = oInfo.Volume;
                    }

                }

                // Both sides are assigned only after both loops have finished.
                snapProd.BidInfos = bidInfos;
                snapProd.OfferInfos = offerInfos;
            }
            // Outside the All mode, when QuoteSnapshot.Compare returns true for the updated
            // snapshot and the clone taken before the update, null is returned so the caller can
            // skip it. In All mode the snapshot is always returned. A snapshot found in the cache
            // has already been modified either way.
            if (updatingMode != SnapUpdatingMode.All && QuoteSnapshot.Compare(snapProd, snapProdOld))
                return null;
            else
                return snapProd;
        }

        /// <summary>
        /// 解析 现货 行情数据
        /// </summary>
        /// <param name="stockInfo">行情数据接口</param>
        /// <returns></returns>
        public static QuoteSnapshot ParseToSpotData(this IStockInfo stockInfo, SnapUpdatingMode updatingMode = SnapUpdatingMode.All)
        {
            //initInfo
            IStockInitInfo stockInitInfo = stockInfo.GetInItInfo();

            // The spot parser has the same stages as the futures parser, with three differences.
            // The market code includes CodeType, change is measured against the previous close,
            // and volumes are converted into lots of SharesPerHand.
            string prodCode = stockInitInfo.StockCode;
            // Because the code is built from the market number and CodeType, the same stock number
            // under two code types can map to two different snapshots.
            string marketCode = HqTypeCodeHelper.GetMarketMicTypeCodeByNo(stockInitInfo.MarketType, stockInitInfo.CodeType);

            // A snapshot found here is updated in place by everything that follows.
            var snapProd = cachedData.GetQuoteSnapshot(marketCode, prodCode);
            //记录原始值：
            QuoteSnapshot snapProdOld = null;
            // The clone is taken before any update, as in the futures parser, so the unchanged
            // check at the end has a true "before" image.
            if (snapProd != null)
                snapProdOld = snapProd.Clone();

            //不存在的行情则创建
            if (snapProd == null)
            {
                // A new snapshot starts with identity and name fields only. Its prices fill in
                // once a simple quote has been parsed.
                snapProd = new QuoteSnapshot();
                snapProd.ProdCode = prodCode;
                snapProd.Name = stockInitInfo.StockName;
                snapProd.MarketCode = marketCode;
                snapProd.PinYinSpelling = PinYin.GetFirstPinyin(snapProd.Name);
            }
            // This call must run before the simple-quote block, which reads MarketInfo for the
            // price precision.
            ParseHelper.UpdateMarketInfo(snapProd);

            //SimpleQuoteInfo:
            ISimpleQuote simpleQuote = stockInfo.GetSimpleQuoteInfo();
            // When the simple quote is missing, the price, volume, time and status fields from
            // earlier updates are kept.
            if (simpleQuote != null)
            {
                // The precision defaults to 2 decimals when no MarketInfo was found for this
                // snapshot.
                var sharePerHand = snapProd.MarketInfo == null ? 2 : snapProd.MarketInfo.PricePrecision;

                int time = Convert.ToInt32(simpleQuote.Timestamp);
                snapProd.TimeStamp = time;
                string[] format = { "yyyyMMddHHmmssfff" };
                // This is the same date-plus-time parse as in the futures parser, and a failed
                // parse leaves DataTime unchanged.
                if (DateTime.TryParseExact(snapProd.MarketDate.ToString().PadLeft(8, '0') + snapProd.TimeStamp.ToString().PadLeft(9, '0'),
                    format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var tradeTime))
                {
                    snapProd.DataTime = tradeTime;
                }

                //处理返回类型
                snapProd.TradeMinutes = simpleQuote.CurrentMinute;
                snapProd.DownPrice = simpleQuote.DownPrice;
                // Hand must be read before the volume conversions below, which divide by it.
                snapProd.SharesPerHand = simpleQuote.Hand;
                snapProd.HighPrice = simpleQuote.HighPrice;
                snapProd.LastPrice = simpleQuote.LastPrice;
                snapProd.LowPrice = simpleQuote.LowPrice;
                snapProd.OpenPrice = simpleQuote.OpenPrice;
                snapProd.PreClose = simpleQuote.PrevPrice;
                snapProd.UpPrice = simpleQuote.UpPrice;
                snapProd.NationDebetRatio = simpleQuote.NationDebetRatio;
                // IOPV is copied only by this spot parser.
                snapProd.IOPV = simpleQuote.IOPV;
                // Spot change is measured against the previous close, which is assigned a few
                // lines above.
                snapProd.ChangeBasePrice = snapProd.PreClose;
                // Codes other than 0, 1 and 3 leave the previous TradeStatus in place.
                switch (simpleQuote.StockStatus)
                {
                    case 0://停牌
                        snapProd.TradeStatus = TradeStatus.Suspended;
                        break;
                    case 1://正常
                        // For spot quotes, status 1 maps to Trading.
                        snapProd.TradeStatus = TradeStatus.Trading;
                        break;
                    case 3://闭市
                        snapProd.TradeStatus = TradeStatus.Closed;
                        break;
                }

                // This guarantees a non-zero divisor for the lot conversions that follow. Example:
                // a Hand of 0 becomes 100.
                if (snapProd.SharesPerHand == 0)
                {
                    snapProd.SharesPerHand = 100;
                }

                //计算涨跌与涨跌幅
                if (simpleQuote.LastPrice != decimal.Zero && simpleQuote.PrevPrice != decimal.Zero)
                {
                    // Example: a last price of 10.50 and a previous close of 10.00 give Change
                    // 0.50 and ChangePct 5.00. If either price is zero, both fields keep their
                    // earlier values.
                    snapProd.Change = simpleQuote.LastPrice - simpleQuote.PrevPrice;
                    snapProd.ChangePct = Convert.ToDecimal(((snapProd.Change / simpleQuote.PrevPrice) * 100M).ToString("F2"));
                }

                //计算成交量成交额成交均价
                snapProd.TotalAmount = simpleQuote.Volume / (decimal)snapProd.SharesPerHand;
                // TotalBalance starts as the raw amount. TotalAmount, set just above, is the
                // volume in lots, so 2000 shares at 100 per lot give 20.
                snapProd.TotalBalance = (decimal)simpleQuote.Amount;

                // The average price is computed only when the traded lots are non-zero, which also
                // keeps the raw Volume divisor below non-zero.
                if (snapProd.TotalAmount != decimal.Zero)
                {
                    // For the two code types tested here, the balance is scaled up by 100 before
                    // the average price is derived. The scaled value is also what remains in
                    // TotalBalance afterwards.
                    if (stockInitInfo.CodeType == 4352 || stockInitInfo.CodeType == 4680)
                    {
                        snapProd.TotalBalance = snapProd.TotalBalance * 100;//沪债 深债
                    }
                    // The average divides the balance by the raw Volume, not by lots. Example: a
                    // balance of 21,000 over a volume of 2,000 gives 10.50 at precision 2.
                    snapProd.WAvgPrice = Convert.ToDecimal((snapProd.TotalBalance / simpleQuote.Volume).ToString("F" + sharePerHand.ToString()));
                }
            }

            //BidOfferInfo
            IBidOffer bidOffer = stockInfo.GetBidOffer();
            // A missing bid/offer block leaves the earlier ladder and best prices untouched.
            if (bidOffer != null)
            {
                List<BidOfferInfo> bidInfos = new List<BidOfferInfo>();
                List<BidOfferInfo> offerInfos = new List<BidOfferInfo>();
                // This repeat of the lot default keeps the divisions below non-zero even when no
                // simple quote arrived.
                if (snapProd.SharesPerHand == 0)
                {
                    snapProd.SharesPerHand = 100;
                }
                LevelInfo bInfo = null, oInfo = null;

                // Spot levels are converted to lots. Example: a level volume of 1500 at 100 per
                // lot becomes 15.
                for (int i = 0; i < bidOffer.Levels; i++)
                {
                    bInfo = bidOffer.GetBidInfo(i);
                    // A level that the API returns as null is left out. The list can then be
                    // shorter than Levels, while No still records the original index.
                    if (bInfo != null)
                        bidInfos.Add(new BidOfferInfo()
                        {
                            No = i,
                            Price = bInfo.Price,
                            Amount = bInfo.Volume / snapProd.SharesPerHand
                        });
                    // Level 0 sets the best bid, with its size in lots as well.
                    if (i == 0 && bInfo != null)
                    {
                        snapProd.BuyPrice = bInfo.Price;
                        snapProd.BuySize = bInfo.Volume / snapProd.SharesPerHand;
                    }
                }
                // The bid list is assigned before the offer loop runs; the futures-style parsers
                // assign both lists at the end instead.
                snapProd.BidInfos = bidInfos;
                // The offer side mirrors the bid side: null levels are skipped and volumes are
                // divided into lots.
                for (int i = 0; i < bidOffer.Levels; i++)
                {
                    oInfo = bidOffer.GetOfferInfo(i);
                    if (oInfo != null)
                        offerInfos.Add(new BidOfferInfo()
                        {
                            No = i,
                            Price = oInfo.Price,
                            Amount = oInfo.Volume / snapProd.SharesPerHand
                        });
                    if (i == 0 && oInfo != null)
                    {
                        snapProd.SellPrice = oInfo.Price;
                        snapProd.SellSize = oInfo.Volume / snapProd.SharesPerHand;
                    }

                }
                // From this point the snapshot holds the new offer list next to the bid list
                // assigned earlier.
                snapProd.OfferInfos = offerInfos;
            }
            // The unchanged check works as in the futures parser: outside All mode, a true result
            // from Compare yields null.
            if (updatingMode != SnapUpdatingMode.All && QuoteSnapshot.Compare(snapProd, snapProdOld))
                return null;
            else
                return snapProd;
        }

        /// <summary>
        /// 解析 现货X盘 行情数据
        /// </summary>
        /// <param name="stockInfo">行情数据接口</param>
        /// <returns></returns>
        public static QuoteSnapshot ParseToXSHOData(this IStockInfo stockInfo, SnapUpdatingMode updatingMode = SnapUpdatingMode.All)
        {
            //initInfo
            IStockInitInfo stockInitInfo = stockInfo.GetInItInfo();

            // Parser for the XSHO-style market. It fills the futures-style fields plus auction
            // price and match volume, converts no volumes to lots, and divides the averaged price
            // by 10000.
            string prodCode = stockInitInfo.StockCode;
            // The market code here is built from the market number only.
            string marketCode = HqTypeCodeHelper.GetMarketMicByNo(stockInitInfo.MarketType);

            // No clone is taken, so this parser has no unchanged check.
            var snapProd = cachedData.GetQuoteSnapshot(marketCode, prodCode);

            //不存在的行情则创建
            if (snapProd == null)
            {
                // A new snapshot gets only identity and name fields before the updates below.
                snapProd = new QuoteSnapshot();
                snapProd.ProdCode = prodCode;
                snapProd.Name = stockInitInfo.StockName;
                snapProd.MarketCode = marketCode;
                snapProd.PinYinSpelling = PinYin.GetFirstPinyin(snapProd.Name);
            }

            // MarketInfo is filled here before the precision is read below.
            ParseHelper.UpdateMarketInfo(snapProd);


            //SimpleQuoteInfo:
            ISimpleQuote simpleQuote = stockInfo.GetSimpleQuoteInfo();
            if (simpleQuote != null)
            {
                // With no MarketInfo the average price is rounded to 2 decimals.
                var sharePerHand = snapProd.MarketInfo == null ? 2 : snapProd.MarketInfo.PricePrecision;

                // TimeStamp is stored before the date-time parse that reads it; a value beyond the
                // int range throws here.
                int time = Convert.ToInt32(simpleQuote.Timestamp);
                snapProd.TimeStamp = time;
                string[] format = { "yyyyMMddHHmmssfff" };
                if (DateTime.TryParseExact(snapProd.MarketDate.ToString().PadLeft(8, '0') + snapProd.TimeStamp.ToString().PadLeft(9, '0'),
                    format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var tradeTime))
                {
                    snapProd.DataTime = tradeTime;
                }

                //处理返回类型
                snapProd.TradeMinutes = simpleQuote.CurrentMinute;
                snapProd.DownPrice = simpleQuote.DownPrice;
                // The lot size comes from Hand and is defaulted to 100 below when it is zero.
                snapProd.SharesPerHand = simpleQuote.Hand;
                snapProd.HighPrice = simpleQuote.HighPrice;
                snapProd.LastPrice = simpleQuote.LastPrice;
                snapProd.LowPrice = simpleQuote.LowPrice;
                snapProd.OpenPrice = simpleQuote.OpenPrice;
                snapProd.PreClose = simpleQuote.PrevPrice;
                snapProd.UpPrice = simpleQuote.UpPrice;
                snapProd.NationDebetRatio = simpleQuote.NationDebetRatio;
                snapProd.SettlementPrice = simpleQuote.JieSuanPrice;
                snapProd.PreSettlementPrice = simpleQuote.PreJieSuanPrice;
                snapProd.Position = simpleQuote.Position;
                // The change base is the previous settlement price, as for futures.
                snapProd.ChangeBasePrice = snapProd.PreSettlementPrice;
                // Auction price and match volume are copied only by this parser and the option
                // parser.
                snapProd.AutionPrice = simpleQuote.AutionPrice;
                // The match volume is narrowed to int for storage in the snapshot.
                snapProd.MatchVolume = (int)simpleQuote.MatchVolume;
                snapProd.Tradingphasecode = simpleQuote.Tradingphasecode;

                switch (simpleQuote.StockStatus)
                {
                    case 0://停牌
                        snapProd.TradeStatus = TradeStatus.Suspended;
                        break;
                    case 1://正常
                        snapProd.TradeStatus = TradeStatus.Trading;
                        break;
                    case 3://闭市
                        snapProd.TradeStatus = TradeStatus.Closed;
                        break;
                }

                // A zero lot size becomes 100.
                if (snapProd.SharesPerHand == 0)
                {
                    snapProd.SharesPerHand = 100;
                }

                //计算涨跌与涨跌幅
                if (simpleQuote.LastPrice != decimal.Zero && simpleQuote.PreJieSuanPrice != decimal.Zero)
                {
                    // Example: last 52 against pre-settlement 50 gives Change 2 and ChangePct
                    // 4.00. The fields are left as they were when either price is zero.
                    snapProd.Change = simpleQuote.LastPrice - simpleQuote.PreJieSuanPrice;
                    snapProd.ChangePct = Convert.ToDecimal(((snapProd.Change / simpleQuote.PreJieSuanPrice) * 100M).ToString("F2"));
                }

                //计算成交量成交额成交均价
                snapProd.TotalAmount = simpleQuote.Volume;
                // The volume is stored raw, not in lots.
                snapProd.TotalBalance = (decimal)simpleQuote.Amount;

                // The average price is derived only when the volume is non-zero; the exchange's
                // AvgPrice field is not read by this parser.
                if (snapProd.TotalAmount != decimal.Zero)
                {
                    // Balance per unit of volume is divided by 10000 and rounded to the market
                    // precision. Example: a balance of 5,000,000 over a volume of 50 gives
                    // 100,000, which becomes 10.00.
                    snapProd.WAvgPrice = Convert.ToDecimal(((snapProd.TotalBalance / simpleQuote.Volume) / 10000).ToString("F" + sharePerHand.ToString()));
                }
            }

            //BidOfferInfo
            IBidOffer bidOffer = stockInfo.GetBidOffer();
            // A missing bid/offer block keeps the previous ladder.
            if (bidOffer != null)
            {
                // This default applies even when no simple quote arrived in this update.
                if (snapProd.SharesPerHand == 0)
                {
                    snapProd.SharesPerHand = 100;
                }

                // The fresh lists are swapped in only after both loops have run.
                List<BidOfferInfo> bidInfos = new List<BidOfferInfo>();
                List<BidOfferInfo> offerInfos = new List<BidOfferInfo>();
                LevelInfo bInfo = null, oInfo = null;
                // Volumes are copied raw, and No holds the zero-based level.
                for (int i = 0; i < bidOffer.Levels; i++)
                {
                    bInfo = bidOffer.GetBidInfo(i);

                    bidInfos.Add(new BidOfferInfo()
                    {
                        No = i,
                        Price = bInfo.Price,
                        Amount = bInfo.Volume
                    });
                    if (i == 0 && bInfo != null)
                    {
                        snapProd.BuyPrice = bInfo.Price;
                        snapProd.BuySize = bInfo.Volume;
                    }
                }
                for (int i = 0; i < bidOffer.Levels; i++)
                {
                    oInfo = bidOffer.GetOfferInfo(i);

                    offerInfos.Add(new BidOfferInfo()
                    {
                        No = i,
                        Price = oInfo.Price,
                        Amount = oInfo.Volume
                    });
                    if (i == 0 && oInfo != null)
                    {
                        snapProd.SellPrice = oInfo.Price;
                        snapProd.SellSize = oInfo.Volume;
                    }

                }

                // Both ladder sides are replaced together.
                snapProd.BidInfos = bidInfos;
                snapProd.OfferInfos = offerInfos;
            }

            // The snapshot is returned in every case.
            return snapProd;
        }
        #endregion

        //场内期权
        #region H5 API 行情数据解析
        /// <summary>
        /// 解析 期权 行情数据
        /// </summary>
        /// <param name="stockInfo">行情数据接口</param>
        /// <returns></returns>
        public static QuoteSnapshot ParseToFutrueOptionData(this IStockInfo stockInfo, SnapUpdatingMode updatingMode = SnapUpdatingMode.All)
        {

            //initInfo
            IStockInitInfo stockInitInfo = stockInfo.GetInItInfo();

            // The option parser fills the same field set as the XSHO parser, including auction
            // price and match volume. It differs by using the plain balance-over-volume average
            // and by ending with an unchanged check.
            string prodCode = stockInitInfo.StockCode;
            string marketCode = HqTypeCodeHelper.GetMarketMicByNo(stockInitInfo.MarketType);

            // A cached snapshot found here is modified in place by the assignments below.
            var snapProd = cachedData.GetQuoteSnapshot(marketCode, prodCode);
           
            //记录原始值：
            QuoteSnapshot snapProdOld = null;
            // The pre-update copy is needed by the Compare at the end, so it must be taken before
            // any field changes.
            if (snapProd != null)
                snapProdOld = snapProd.Clone();

            // A new snapshot gets only identity and pinyin fields here.
            if (snapProd == null)
            {
                snapProd = new QuoteSnapshot();
                snapProd.ProdCode = prodCode;
                snapProd.Name = stockInitInfo.StockName;
                snapProd.MarketCode = marketCode;
                snapProd.PinYinSpelling = PinYin.GetFirstPinyin(snapProd.Name);
            }

            // This must run before the precision lookup in the next block.
            UpdateMarketInfo(snapProd);

            //SimpleQuoteInfo:
            ISimpleQuote simpleQuote = stockInfo.GetSimpleQuoteInfo();
            if (simpleQuote != null)
            {
                // The precision falls back to 2 without MarketInfo.
                var sharePerHand = snapProd.MarketInfo == null ? 2 : snapProd.MarketInfo.PricePrecision;

                int time = Convert.ToInt32(simpleQuote.Timestamp);
                snapProd.TimeStamp = time;
                string[] format = { "yyyyMMddHHmmssfff" };
                if (DateTime.TryParseExact(snapProd.MarketDate.ToString().PadLeft(8, '0') + snapProd.TimeStamp.ToString().PadLeft(9, '0'),
                    format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var tradeTime))
                {
                    snapProd.DataTime = tradeTime;
                }

                //处理返回类型
                snapProd.TradeMinutes = simpleQuote.CurrentMinute;
                snapProd.DownPrice = simpleQuote.DownPrice;
                // Hand gives the lot size and is defaulted to 100 further down if it is zero.
                snapProd.SharesPerHand = simpleQuote.Hand;
                snapProd.HighPrice = simpleQuote.HighPrice;
                snapProd.LastPrice = simpleQuote.LastPrice;
                snapProd.LowPrice = simpleQuote.LowPrice;
                snapProd.OpenPrice = simpleQuote.OpenPrice;
                snapProd.PreClose = simpleQuote.PrevPrice;
                snapProd.UpPrice = simpleQuote.UpPrice;
                snapProd.NationDebetRatio = simpleQuote.NationDebetRatio;
                snapProd.SettlementPrice = simpleQuote.JieSuanPrice;
                snapProd.PreSettlementPrice = simpleQuote.PreJieSuanPrice;
                snapProd.Position = simpleQuote.Position;
                // Option change is measured against the previous settlement price.
                snapProd.ChangeBasePrice = snapProd.PreSettlementPrice;
                snapProd.AutionPrice = simpleQuote.AutionPrice;
                // The match volume is narrowed to int for the snapshot.
                snapProd.MatchVolume = (int)simpleQuote.MatchVolume;
                snapProd.Tradingphasecode = simpleQuote.Tradingphasecode;

                // Only codes 0, 1 and 3 change TradeStatus.
                switch (simpleQuote.StockStatus)
                {
                    case 0://停牌
                        snapProd.TradeStatus = TradeStatus.Suspended;
                        break;
                    case 1://正常
                        snapProd.TradeStatus = TradeStatus.Trading;
                        break;
                    case 3://闭市
                        snapProd.TradeStatus = TradeStatus.Closed;
                        break;
                }

                // A zero lot size becomes 100.
                if (snapProd.SharesPerHand == 0)
                {
                    snapProd.SharesPerHand = 100;
                }

                //计算涨跌与涨跌幅
                if (simpleQuote.LastPrice != decimal.Zero && simpleQuote.PreJieSuanPrice != decimal.Zero)
                {
                    // Example: last 0.25 against pre-settlement 0.20 gives Change 0.05 and
                    // ChangePct 25.00.
                    snapProd.Change = simpleQuote.LastPrice - simpleQuote.PreJieSuanPrice;
                    snapProd.ChangePct = Convert.ToDecimal(((snapProd.Change / simpleQuote.PreJieSuanPrice) * 100M).ToString("F2"));
                }

                //计算成交量成交额成交均价
                snapProd.TotalAmount = simpleQuote.Volume;
                // Option volume is kept raw, not converted to lots.
                snapProd.TotalBalance = (decimal)simpleQuote.Amount;

                // The guard keeps the raw Volume divisor below non-zero.
                if (snapProd.TotalAmount != decimal.Zero)
                {
                    // No extra scaling is applied here. Example: a balance of 3,000 over a volume
                    // of 100 gives 30.00 at precision 2.
                    snapProd.WAvgPrice = Convert.ToDecimal((snapProd.TotalBalance / simpleQuote.Volume).ToString("F" + sharePerHand.ToString()));
                }
            }

            //BidOfferInfo
            IBidOffer bidOffer = stockInfo.GetBidOffer();
            // Without a bid/offer block the ladder from earlier updates stays.
            if (bidOffer != null)
            {
                // The lot default is repeated for updates that carried no simple quote.
                if (snapProd.SharesPerHand == 0)
                {
                    snapProd.SharesPerHand = 100;
                }

                List<BidOfferInfo> bidInfos = new List<BidOfferInfo>();
                List<BidOfferInfo> offerInfos = new List<BidOfferInfo>();
                LevelInfo bInfo = null, oInfo = null;
                // Volumes are copied raw, and level 0 also sets the best bid.
                for (int i = 0; i < bidOffer.Levels; i++)
                {
                    bInfo = bidOffer.GetBidInfo(i);
                    bidInfos.Add(new BidOfferInfo()
                    {
                        No = i,
                        Price = bInfo.Price,
                        Amount = bInfo.Volume
                    });
                    if (i == 0 && bInfo != null)
                    {
                        snapProd.BuyPrice = bInfo.Price;
                        snapProd.BuySize = bInfo.Volume;
                    }
                }
                // The offer side mirrors the bids, with level 0 setting the best offer.
                for (int i = 0; i < bidOffer.Levels; i++)
                {
                    oInfo = bidOffer.GetOfferInfo(i);
                    offerInfos.Add(new BidOfferInfo()
                    {
                        No = i,
                        Price = oInfo.Price,
                        Amount = oInfo.Volume
                    });
                    if (i == 0 && oInfo != null)
                    {
                        snapProd.SellPrice = oInfo.Price;
                        snapProd.SellSize = oInfo.Volume;
                    }
                }

                // Both lists are assigned after both loops.
                snapProd.BidInfos = bidInfos;
                snapProd.OfferInfos = offerInfos;
            }
            // Outside All mode a true Compare result against the pre-update clone returns null;
            // otherwise the snapshot is returned.
            if (updatingMode != SnapUpdatingMode.All && QuoteSnapshot.Compare(snapProd, snapProdOld))
                return null;
            else
                return snapProd;
        }
        #endregion


        /// <summary>
        /// 解析 新三板 行情数据
        /// </summary>
        /// <param name="stockInfo">行情数据接口</param>
        /// <returns></returns>
        public static QuoteSnapshot ParseToNEEQData(this IStockInfo stockInfo,bool sync)
        {
            //initInfo
            IStockInitInfo stockInitInfo = stockInfo.GetInItInfo();

            // The NEEQ parser fills the usual simple quote and ladder plus three board-specific
            // sections: investor level quotes, market-maker order queues and agreement orders. The
            // sync flag picks, for every block, either the live getter or its Cache variant, so
            // one call never mixes the two sources. It takes no updating mode and always returns
            // the snapshot.
            string prodCode = stockInitInfo.StockCode;
            string marketCode = HqTypeCodeHelper.GetMarketMicByNo(stockInitInfo.MarketType);
            
             // A snapshot found in the cache is updated in place.
             var snapProd = cachedData.GetQuoteSnapshot(marketCode, prodCode);


            // A new snapshot gets identity and pinyin fields only.
            if (snapProd == null)
            {
                snapProd = new QuoteSnapshot();
                snapProd.ProdCode = prodCode;
                snapProd.Name = stockInitInfo.StockName;
                snapProd.MarketCode = marketCode;
                snapProd.PinYinSpelling = PinYin.GetFirstPinyin(snapProd.Name);
            }
            // MarketInfo must be in place before the precision is read in the simple-quote block.
            UpdateMarketInfo(snapProd);

            //SimpleQuoteInfo:
            ISimpleQuote simpleQuote;
            // With sync true the live getter is used; otherwise the Cache variant is used. The
            // same choice is repeated for every later block.
            if (sync)
            {
                simpleQuote = stockInfo.GetSimpleQuoteInfo();
            }
            else
            {
                simpleQuote = stockInfo.GetSimpleQuoteInfoCache();
            }
            // A missing simple quote leaves the price, volume and status fields unchanged.
            if (simpleQuote != null)
            {
                // The precision defaults to 2 decimals.
                var sharePerHand = snapProd.MarketInfo == null ? 2 : snapProd.MarketInfo.PricePrecision;

                int time = Convert.ToInt32(simpleQuote.Timestamp);
                snapProd.TimeStamp = time;
                string[] format = { "yyyyMMddHHmmssfff" };
                if (DateTime.TryParseExact(snapProd.MarketDate.ToString().PadLeft(8, '0') + snapProd.TimeStamp.ToString().PadLeft(9, '0'),
                    format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var tradeTime))
                {
                    snapProd.DataTime = tradeTime;
                }

                //处理返回类型
                snapProd.TradeMinutes = simpleQuote.CurrentMinute;
                snapProd.DownPrice = simpleQuote.DownPrice;
                // Hand is defaulted to 100 below when it is zero.
                snapProd.SharesPerHand = simpleQuote.Hand;
                snapProd.HighPrice = simpleQuote.HighPrice;
                snapProd.LastPrice = simpleQuote.LastPrice;
                snapProd.LowPrice = simpleQuote.LowPrice;
                snapProd.OpenPrice = simpleQuote.OpenPrice;
                snapProd.PreClose = simpleQuote.PrevPrice;
                // NEEQ change is based on the previous close.
                snapProd.ChangeBasePrice = snapProd.PreClose;
                snapProd.UpPrice = simpleQuote.UpPrice;
                // Status codes other than 0, 1 and 3 keep the previous TradeStatus.
                switch (simpleQuote.StockStatus)
                {
                    case 0://停牌
                        snapProd.TradeStatus = TradeStatus.Suspended;
                        break;
                    case 1://正常
                        snapProd.TradeStatus = TradeStatus.Trading;
                        break;
                    case 3://闭市
                        snapProd.TradeStatus = TradeStatus.Closed;
                        break;
                }

                // A zero lot size becomes 100.
                if (snapProd.SharesPerHand == 0)
                {
                    snapProd.SharesPerHand = 100;
                }

                //计算涨跌与涨跌幅
                if (simpleQuote.LastPrice != decimal.Zero && simpleQuote.PrevPrice != decimal.Zero)
                {
                    // Example: last 4.40 against a previous close of 4.00 gives Change 0.40 and
                    // ChangePct 10.00.
                    snapProd.Change = simpleQuote.LastPrice - simpleQuote.PrevPrice;
                    snapProd.ChangePct = Convert.ToDecimal(((snapProd.Change / simpleQuote.PrevPrice) * 100M).ToString("F2"));
                }

                //计算成交量成交额成交均价
                snapProd.TotalAmount = simpleQuote.Volume;
                // NEEQ volume is stored raw, not in lots.
                snapProd.TotalBalance = (decimal)simpleQuote.Amount;

                if (snapProd.TotalAmount != decimal.Zero)
                {
                    // Example: a balance of 8,800 over a volume of 2,000 gives 4.40 at precision
                    // 2.
                    snapProd.WAvgPrice = Convert.ToDecimal((snapProd.TotalBalance / simpleQuote.Volume).ToString("F" + sharePerHand.ToString()));
                }
            }

            //做市报价

            //NEEQZSOrderLevelQuoteInfo
            INEEQZSOrderLevelQuote neeqzsOrderLevelQuote;
            // The same live-or-cache choice is made for the order-level quote.
            if (sync)
            {
                neeqzsOrderLevelQuote = stockInfo.GetNEEQZSOrderLevelQuote();
            }
            else
            {
                neeqzsOrderLevelQuote = stockInfo.GetNEEQZSOrderLevelQuoteCache();
            }
            // When the order-level quote is missing, both the investor section here and the
            // market-maker section below are replaced with empty objects. Data from an earlier
            // update is therefore cleared rather than kept.
            if (neeqzsOrderLevelQuote != null)
            {
                //投资者报价
                INEEQZSLevelQuote neeqzsLevelQuote = neeqzsOrderLevelQuote.GetNEEQZSLevelQuoteInfo();
                // Missing investor data is also replaced with an empty object.
                if (neeqzsLevelQuote != null)
                {
                    // A new investor-quote object is built on each update rather than changing the
                    // old one.
                    NEEQInvestorQuote neeqInvestorQuote = new NEEQInvestorQuote();
                    neeqInvestorQuote.Timestamp = (int)neeqzsLevelQuote.Timestamp;
                    neeqInvestorQuote.Times = neeqzsLevelQuote.Times;
                    neeqInvestorQuote.Second = neeqzsLevelQuote.Second;
                    neeqInvestorQuote.Levels = neeqzsLevelQuote.Levels;
                    List<NEEQInvestor> neeqBids = new List<NEEQInvestor>();
                    List<NEEQInvestor> neeqOffers = new List<NEEQInvestor>();
                    // Bid and offer are read at the same level index in one pass. Levels caps both
                    // sides, so each side ends with exactly Levels entries.
                    for (int i = 0; i < neeqInvestorQuote.Levels; i++)
                    {
                        // Sizes are narrowed to long for the model.
                        NEEQZSLevel neeqzsLevelBid = neeqzsLevelQuote.GetBidLevelInfo(i);
                        neeqBids.Add(new NEEQInvestor()
                        {
                            Price = neeqzsLevelBid.Price,
                            Size = (long)neeqzsLevelBid.Size
                        });

                        NEEQZSLevel neeqzsLevelOffer = neeqzsLevelQuote.GetOfferLevelInfo(i);
                        neeqOffers.Add(new NEEQInvestor()
                        {
                            Price = neeqzsLevelOffer.Price,
                            Size = (long)neeqzsLevelOffer.Size
                        });
                    }
                    // The lists are attached only after the loop has filled both of them.
                    neeqInvestorQuote.Bids = neeqBids;
                    neeqInvestorQuote.Offers = neeqOffers;
                    snapProd.NEEQInvestorQuote = neeqInvestorQuote;
                }
                else
                {
                    // An empty investor quote replaces any earlier one.
                    snapProd.NEEQInvestorQuote = new NEEQInvestorQuote();
                }
            }
            else
            {
                // With no order-level quote at all, the investor section is reset to an empty
                // object.
                snapProd.NEEQInvestorQuote = new NEEQInvestorQuote();
            }

            //做市方报价
            if (neeqzsOrderLevelQuote != null)
            {
                //做市方报价委托队列
                INEEQZSOrderQuote neeqzsOrderQuote = neeqzsOrderLevelQuote.GetNEEQZSOrderQuoteInfo();
                // A missing order queue likewise yields an empty market-maker quote.
                if (neeqzsOrderQuote != null)
                {
                    // A new object is built on every update.
                    NEEQMarketMakerQuote neeqMarketMakerQuote = new NEEQMarketMakerQuote();
                    neeqMarketMakerQuote.Timestamp = (int)neeqzsOrderQuote.Timestamp;
                    neeqMarketMakerQuote.Times = neeqzsOrderQuote.Times;
                    neeqMarketMakerQuote.Second = neeqzsOrderQuote.Second;
                    neeqMarketMakerQuote.BidCount = neeqzsOrderQuote.BidOrderCount;
                    neeqMarketMakerQuote.OfferCount = neeqzsOrderQuote.OfferOrderCount;
                    List<NEEQMarketMaker> neeqBids = new List<NEEQMarketMaker>();
                    List<NEEQMarketMaker> neeqOffers = new List<NEEQMarketMaker>();
                    // Bid and offer queues are sized independently by BidCount and OfferCount, so
                    // the two lists can differ in length. Example: 3 bid orders and 1 offer order
                    // give lists of 3 and 1.
                    for (int i = 0; i < neeqMarketMakerQuote.BidCount; i++)
                    {
                        NEEQZSOrder neeqzsOrderBid = neeqzsOrderQuote.GetBidOrderInfo(i);
                        neeqBids.Add(new NEEQMarketMaker()
                        {
                            Timestamp = (int)neeqzsOrderBid.Timestamp,
                            Price = neeqzsOrderBid.Price,
                            Size = (long)neeqzsOrderBid.Size
                        });
                    }
                    // The offer queue is read up to OfferCount.
                    for (int i = 0; i < neeqMarketMakerQuote.OfferCount; i++)
                    {
                        NEEQZSOrder neeqzsOrderOffer = neeqzsOrderQuote.GetOfferOrderInfo(i);
                        neeqOffers.Add(new NEEQMarketMaker()
                        {
                            Timestamp = (int)neeqzsOrderOffer.Timestamp,
                            Price = neeqzsOrderOffer.Price,
                            Size = (long)neeqzsOrderOffer.Size
                        });
                    }
                    // Both queues are attached together.
                    neeqMarketMakerQuote.Bids = neeqBids;
                    neeqMarketMakerQuote.Offers = neeqOffers;
                    snapProd.NEEQMarketMakerQuote = neeqMarketMakerQuote;
                }
                else
                {
                    // An empty market-maker quote replaces earlier data.
                    snapProd.NEEQMarketMakerQuote = new NEEQMarketMakerQuote();
                }
            }
            else
            {
                // With no order-level quote at all, the market-maker section is reset as well.
                snapProd.NEEQMarketMakerQuote = new NEEQMarketMakerQuote();
            }

            //意向委托
            //NEEQXYOrderQuote
            INEEQXYOrderQuote neeqxyOrderQuote;
            // The same live-or-cache choice is made for agreement orders.
            if (sync)
            {
                neeqxyOrderQuote = stockInfo.GetNEEQXYOrderQuote();
            }
            else
            {
                neeqxyOrderQuote = stockInfo.GetNEEQXYOrderQuoteCache();
            }
            // Missing agreement data resets the section to an empty object, as handled further
            // down.
            if (neeqxyOrderQuote != null)
            {
                //意向委托队列
                NEEQAgreementQuote neeqAgreementQuote = new NEEQAgreementQuote();
                // The timestamp is narrowed to int for the model.
                neeqAgreementQuote.Timestamp = (int)neeqxyOrderQuote.Timestamp;
                neeqAgreementQuote.AnsType = neeqxyOrderQuote.AnsType;
                neeqAgreementQuote.AgreementCount = neeqxyOrderQuote.OrderCount;
                List<NEEQAgreement> neeqAgreements = new List<NEEQAgreement>();
                // One NEEQAgreement is added per index below OrderCount. Numeric fields are
                // narrowed to int or long, while JYDY and Reserved are copied as they stand.
                for (int i = 0; i < neeqAgreementQuote.AgreementCount; i++)
                {
                    NEEQXYOrder neeqxyOrder = neeqxyOrderQuote.GetXYOrderInfo(i);
                    neeqAgreements.Add(new NEEQAgreement()
                    {
                        DealNO = (int)neeqxyOrder.DealNO,
                        Status = (int)neeqxyOrder.Status,
                        OrderPrice = neeqxyOrder.OrderPrice,
                        OrderVolume = (long)neeqxyOrder.OrderVolume,
                        OrderTime = (int)neeqxyOrder.OrderTime,
                        SellSide = (int)neeqxyOrder.SellSide,
                        JYDY = neeqxyOrder.JYDY,
                        Reserved = neeqxyOrder.Reserved
                    });
                }
                // The list is attached after it has been filled.
                neeqAgreementQuote.NEEQAgreements = neeqAgreements;
                snapProd.NEEQAgreementQuote = neeqAgreementQuote;
            }
            else
            {
                // An empty agreement quote replaces earlier data.
                snapProd.NEEQAgreementQuote = new NEEQAgreementQuote();
            }

            //BidOfferInfo
            IBidOffer bidOffer;
            // The bid/offer block follows the same live-or-cache choice.
            if (sync)
            {
                bidOffer = stockInfo.GetBidOffer();
            }
            else
            {
                bidOffer = stockInfo.GetBidOfferCache();
            }
            //MMBidOfferInfo
            if (bidOffer != null)
            {
                // A zero lot size becomes 100, as in the other parsers.
                if (snapProd.SharesPerHand == 0)
                {
                    snapProd.SharesPerHand = 100;
                }

                // Fresh lists replace the ladder at the end.
                List<BidOfferInfo> bidInfos = new List<BidOfferInfo>();
                List<BidOfferInfo> offerInfos = new List<BidOfferInfo>();
                LevelInfo bInfo = null, oInfo = null;
                // Volumes are copied raw, and level 0 sets the best bid.
                for (int i = 0; i < bidOffer.Levels; i++)
                {
                    bInfo = bidOffer.GetBidInfo(i);
                    bidInfos.Add(new BidOfferInfo()
                    {
                        No = i,
                        Price = bInfo.Price,
                        Amount = bInfo.Volume
                    });
                    if (i == 0 && bInfo != null)
                    {
                        snapProd.BuyPrice = bInfo.Price;
                        snapProd.BuySize = bInfo.Volume;
                    }
                }
                // The offer side mirrors the bids, and level 0 sets the best offer.
                for (int i = 0; i < bidOffer.Levels; i++)
                {
                    oInfo = bidOffer.GetOfferInfo(i);
                    offerInfos.Add(new BidOfferInfo()
                    {
                        No = i,
                        Price = oInfo.Price,
                        Amount = oInfo.Volume
                    });
                    if (i == 0 && oInfo != null)
                    {
                        snapProd.SellPrice = oInfo.Price;
                        snapProd.SellSize = oInfo.Volume;
                    }
                }

                // Both sides are replaced together.
                snapProd.BidInfos = bidInfos;
                snapProd.OfferInfos = offerInfos;
            }

            // The snapshot is returned in every case.
            return snapProd;
        }

        /// <summary>
        /// 更新行情的市场信息
        /// </summary>
        /// <param name="quoteData"></param>
        public static void UpdateMarketInfo(QuoteSnapshot quoteData)
        {
            // The lookup runs only while MarketInfo is still null; once it is set, later calls
            // return at once and the snapshot keeps that market type. A null snapshot is ignored.
            if (quoteData != null && quoteData.MarketInfo == null)
            {
                // The market type is the part of MarketCode after the first dot. Example:
                // "AAAA.BC" gives "BC".
                int index = quoteData.MarketCode.IndexOf('.');
                // A code without a dot leaves MarketInfo null, so the parsers' average-price
                // formatting falls back to 2 decimals.
                if (index == -1)
                {
                    return;
                }

                // The substring length is the total length minus index minus 1, which takes
                // everything after the dot; a trailing dot gives an empty market type.
                string marketType = quoteData.MarketCode.Substring(index + 1, quoteData.MarketCode.Length - index - 1);

                // The lookup uses the snapshot's Mic together with that suffix. If it returns
                // null, MarketInfo stays null and the lookup is tried again on the next update.
                quoteData.MarketInfo = ParseHelper.cachedData.GetMarketTypes(quoteData.Mic, marketType);
            }
        }

        #region RealTime解析
        /// <summary>
        /// A lighter real-time update that refreshes prices, status, change and the ladder under
        /// _locker. It takes no clone, does not call UpdateMarketInfo, and always returns the
        /// snapshot. MICs listed in IsFutureOrOptionData keep raw ladder volumes and use the
        /// settlement price as the change base; every other MIC converts volumes to lots.
        /// </summary>
        public static QuoteSnapshot RealTimeInfoToSpotData(this IStockRealTimeInfo stockInfo)
        {
            string prodCode = stockInfo.StockCode;
            // The market code comes from the market number only.
            string marketCode = HqTypeCodeHelper.GetMarketMicByNo(stockInfo.MarketType);

            // Only this method takes _locker. The other parsers update cached snapshots without
            // it, so the lock serialises real-time updates only among themselves.
            lock (_locker)
            {
                // A found snapshot is modified in place inside the lock.
                var snapProd = cachedData.GetQuoteSnapshot(marketCode, prodCode);

                //不存在的行情则创建
                if (snapProd == null)
                {
                    // A new snapshot here gets only its code and market code, with no name or
                    // pinyin.
                    snapProd = new QuoteSnapshot();
                    snapProd.ProdCode = prodCode;
                    snapProd.MarketCode = marketCode;
                }

                //SimpleQuoteInfo
                ISimpleQuote simpleQuote = stockInfo.GetSimpleQuoteInfo();

                //处理基本返回类型
                snapProd.TradeMinutes = simpleQuote.CurrentMinute;
                snapProd.DownPrice = simpleQuote.DownPrice;
                // Hand is read before theSample is chosen, because the divisor for non-futures
                // MICs is this lot size.
                snapProd.SharesPerHand = simpleQuote.Hand;
                snapProd.HighPrice = simpleQuote.HighPrice;
                snapProd.LastPrice = simpleQuote.LastPrice;
                snapProd.LowPrice = simpleQuote.LowPrice;
                snapProd.OpenPrice = simpleQuote.OpenPrice;
                snapProd.PreClose = simpleQuote.PrevPrice;
                snapProd.UpPrice = simpleQuote.UpPrice;

                //判断是否期货数据
                bool isFutrue = IsFutureOrOptionData(snapProd.Mic);
                // The branch depends on the snapshot's Mic, not on the market code string.
                if (isFutrue)
                {
                    snapProd.SettlementPrice = simpleQuote.JieSuanPrice;
                    snapProd.PreSettlementPrice = simpleQuote.PreJieSuanPrice;
                    snapProd.Position = simpleQuote.Position;
                    snapProd.ChangeBasePrice = snapProd.PreSettlementPrice;
                }
                else
                {
                    // Non-futures MICs measure change against the previous close.
                    snapProd.ChangeBasePrice = snapProd.PreClose;
                }

                // A zero lot size becomes 100, which keeps theSample non-zero.
                if (snapProd.SharesPerHand == 0)
                {
                    snapProd.SharesPerHand = 100;
                }

                // theSample is the divisor for ladder and current volumes: 1 for futures and
                // options, and the lot size for everything else. Example: a spot level of 500 at
                // 100 per lot becomes 5.
                var theSample = 1;
                //非期货的数据默认/100
                if (!IsFutureOrOptionData(snapProd.Mic))
                {
                    theSample = snapProd.SharesPerHand;
                }


                //BidOfferInfo
                List<BidOfferInfo> bidInfos = new List<BidOfferInfo>();
                // The lists are created even when there is no bid/offer block, so the ladder is
                // replaced by empty lists if the API sends none.
                List<BidOfferInfo> offerInfos = new List<BidOfferInfo>();

                // The lock is still held while the ladder is read.
                IBidOffer bidOffer = stockInfo.GetBidOffer();
                if (bidOffer != null)
                {
                    LevelInfo bInfo = null, oInfo = null;
                    for (int i = 0; i < bidOffer.Levels; i++)
                    {
                        bInfo = bidOffer.GetBidInfo(i);
                        // Unlike the other parsers, entries here carry no level number, and
                        // BuyPrice and SellPrice are not updated.
                        bidInfos.Add(new BidOfferInfo()
                        {
                            Price = bInfo.Price,
                            Amount = bInfo.Volume / theSample
                        });
                    }
                    for (int i = 0; i < bidOffer.Levels; i++)
                    {
                        oInfo = bidOffer.GetOfferInfo(i);
                        // Offer volumes use the same divisor as the bids.
                        offerInfos.Add(new BidOfferInfo()
                        {
                            Price = oInfo.Price,
                            Amount = oInfo.Volume / theSample
                        });

                    }
                }

                // Both lists are always assigned, even when they are empty.
                snapProd.BidInfos = bidInfos;
                snapProd.OfferInfos = offerInfos;

                #region 通知收到 RealTimeInfo
                // Codes other than 0, 1 and 3 keep the previous TradeStatus.
                switch (simpleQuote.StockStatus)
                {
                    case 0://停牌
                        snapProd.TradeStatus = TradeStatus.Suspended;
                        break;
                    case 1://正常
                        snapProd.TradeStatus = TradeStatus.Trading;
                        break;
                    case 3://闭市
                        snapProd.TradeStatus = TradeStatus.Closed;
                        break;
                }

                //计算涨跌与涨跌幅
                if (simpleQuote.LastPrice != decimal.Zero && snapProd.ChangeBasePrice != decimal.Zero)
                {
                    // Change uses whichever base was chosen above. Example: last 3,010 against a
                    // base of 3,000 gives Change 10 and ChangePct 0.33 after F2 rounding.
                    snapProd.Change = simpleQuote.LastPrice - snapProd.ChangeBasePrice;
                    snapProd.ChangePct = Convert.ToDecimal(((snapProd.Change / snapProd.ChangeBasePrice) * 100M).ToString("F2"));
                    // CurrentAmount is set only inside this branch, so it keeps its earlier value
                    // when the last price or the base is zero.
                    snapProd.CurrentAmount = simpleQuote.Volume / (decimal)theSample;
                }
                // TimeStamp is stored whether or not the change could be computed; a value beyond
                // the int range throws here.
                snapProd.TimeStamp = Convert.ToInt32(simpleQuote.Timestamp);

                // Only a time of day is parsed, so DataTime takes the current date, as
                // TryParseExact does when the format has no date part. Example: 143000250 becomes
                // 14:30:00.250 today.
                string[] format = { "HHmmssfff" };
                if (DateTime.TryParseExact(snapProd.TimeStamp.ToString().PadLeft(9, '0'),
                    format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var timFromStamp))
                {
                    snapProd.DataTime = timFromStamp;
                }
                #endregion
                // The snapshot is returned from inside the lock, after every field has been
                // written.
                return snapProd;
            }
        }
        #endregion


        #region H5 API 银行间数据解析
        /// <summary>
        /// 解析 银行间简明行情数据
        /// </summary>
        /// <param name="stockInfo">行情数据接口</param>
        /// <returns></returns>
        public static BankHQCBTProductStaticsSnapshot RealTimeInfoToHQCBTProductStatics(this h5apiCharp.CUhqIHQCBTProductStatics hqCBTProductStatics, string marketCode)
        {
            // Copies every field straight from the interbank statistics object. Nothing is derived
            // or cached, ProdCode is the security ID, and MarketCode comes from the caller.
            BankHQCBTProductStaticsSnapshot bankHqCBTProductStaticsSnapshot = new BankHQCBTProductStaticsSnapshot
            {
                TransTime = hqCBTProductStatics.GetTransTime(),
                ProdCode = hqCBTProductStatics.GetSecurityID(),
                MarketCode = marketCode,
                Symbol = hqCBTProductStatics.GetSymbol(),
                PreClosPrc = hqCBTProductStatics.GetPreClosPrc(),
                PreAvgPrc = hqCBTProductStatics.GetPreAvgPrc(),
                OpenPrice = hqCBTProductStatics.GetOpenPrice(),
                LastPrice = hqCBTProductStatics.GetLastPrice(),
                HighPrice = hqCBTProductStatics.GetHighPrice(),
                LowPrice = hqCBTProductStatics.GetLowPrice(),
                ClosePrice = hqCBTProductStatics.GetClosePrice(),
                AvgPrice = hqCBTProductStatics.GetAvgPrice(),
                Balance = hqCBTProductStatics.GetBalance(),
                Dif = hqCBTProductStatics.GetDif(),
                PreYld = hqCBTProductStatics.GetPreYld(),
                AvgPrcYld = hqCBTProductStatics.GetAvgPrcYld(),
                OpenYld = hqCBTProductStatics.GetOpenYld(),
                LastYld = hqCBTProductStatics.GetLastYld(),
                HighestYld = hqCBTProductStatics.GetHighestYld(),
                LowestYld = hqCBTProductStatics.GetLowestYld(),
                CloseYld = hqCBTProductStatics.GetCloseYld(),
                PreAvgYld = hqCBTProductStatics.GetPreAvgYld()
            };
            return bankHqCBTProductStaticsSnapshot;
        }

        /// <summary>
        /// 解析 银行间最优五档行情数据
        /// </summary>
        /// <param name="stockInfo">行情数据接口</param>
        /// <returns></returns>
        public static BankHQCBTTopofBookSnapshot RealTimeInfoToHQCBTTopofBook(this h5apiCharp.CUhqIHQCBTTopofBook hqCBTTopofBook, string marketCode)
        {
            // Top-of-book copy with one bid and one offer level. ProdCode comes from the security
            // ID and MarketCode from the caller.
            BankHQCBTTopofBookSnapshot bankHQCBTTopofBookSnapshot = new BankHQCBTTopofBookSnapshot
            {
                TransTime = hqCBTTopofBook.GetTransTime(),
                ProdCode = hqCBTTopofBook.GetSecurityID(),
                MarketCode = marketCode,
                TotalAmt = hqCBTTopofBook.GetTotalAmt(),
                OpenPrice = hqCBTTopofBook.GetOpenPrice(),
                OpenYield2 = hqCBTTopofBook.GetOpenYield2(),
                B0SettlTp = hqCBTTopofBook.GetB0SettlTp(),
                S0SettlTp = hqCBTTopofBook.GetS0SettlTp(),
                B0Price = hqCBTTopofBook.GetB0Price(),
                S0Price = hqCBTTopofBook.GetS0Price(),
                B0Yield2 = hqCBTTopofBook.GetB0Yield2(),
                S0Yield2 = hqCBTTopofBook.GetS0Yield2(),
                B0Amount = hqCBTTopofBook.GetB0Amount(),
                S0Amount = hqCBTTopofBook.GetS0Amount(),
                B0LeftAmt = hqCBTTopofBook.GetB0LeftAmt(),
                S0LeftAmt = hqCBTTopofBook.GetS0LeftAmt(),
            };

            return bankHQCBTTopofBookSnapshot;
        }

        /// <summary>
        /// 解析 银行间等级行情数据
        /// </summary>
        /// <param name="stockInfo">行情数据接口</param>
        /// <returns></returns>
        public static BankHQCBTDepthofBookSnapshot RealTimeInfoToHQCBTDepthofBook(this h5apiCharp.CUhqIHQCBTDepthofBook hqCBTDepthofBook, string marketCode)
        {
            // Depth copy of five bid and five offer levels numbered 1 to 5. Each level's
            // settlement type, price, yield, amount and left amount is flattened into separate
            // properties.
            BankHQCBTDepthofBookSnapshot bankHQCBTDepthofBookSnapshot = new BankHQCBTDepthofBookSnapshot
            {
                TransTime = hqCBTDepthofBook.GetTransTime(),
                ProdCode = hqCBTDepthofBook.GetSecurityID(),
                MarketCode = marketCode,
                TotalAmt = hqCBTDepthofBook.GetTotalAmt(),
                OpenPrice = hqCBTDepthofBook.GetOpenPrice(),
                OpenYield2 = hqCBTDepthofBook.GetOpenYield2(),
                B1SettlTp = hqCBTDepthofBook.GetB1SettlTp(),
                S1SettlTp = hqCBTDepthofBook.GetS1SettlTp(),
                B1Price = hqCBTDepthofBook.GetB1Price(),
                S1Price = hqCBTDepthofBook.GetS1Price(),
                B1Yield2 = hqCBTDepthofBook.GetB1Yield2(),
                S1Yield2 = hqCBTDepthofBook.GetS1Yield2(),
                B1Amount = hqCBTDepthofBook.GetB1Amount(),
                S1Amount = hqCBTDepthofBook.GetS1Amount(),
                B1LeftAmt = hqCBTDepthofBook.GetB1LeftAmt(),
                S1LeftAmt = hqCBTDepthofBook.GetS1LeftAmt(),
                B2SettlTp = hqCBTDepthofBook.GetB2SettlTp(),
                S2SettlTp = hqCBTDepthofBook.GetS2SettlTp(),
                B2Price = hqCBTDepthofBook.GetB2Price(),
                S2Price = hqCBTDepthofBook.GetS2Price(),
                B2Yield2 = hqCBTDepthofBook.GetB2Yield2(),
                S2Yield2 = hqCBTDepthofBook.GetS2Yield2(),
                B2Amount = hqCBTDepthofBook.GetB2Amount(),
                S2Amount = hqCBTDepthofBook.GetS2Amount(),
                B2LeftAmt = hqCBTDepthofBook.GetB2LeftAmt(),
                S2LeftAmt = hqCBTDepthofBook.GetS2LeftAmt(),
                B3SettlTp = hqCBTDepthofBook.GetB3SettlTp(),
                S3SettlTp = hqCBTDepthofBook.GetS3SettlTp(),
                B3Price = hqCBTDepthofBook.GetB3Price(),
                S3Price = hqCBTDepthofBook.GetS3Price(),
                B3Yield2 = hqCBTDepthofBook.GetB3Yield2(),
                S3Yield2 = hqCBTDepthofBook.GetS3Yield2(),
                B3Amount = hqCBTDepthofBook.GetB3Amount(),
                S3Amount = hqCBTDepthofBook.GetS3Amount(),
                B3LeftAmt = hqCBTDepthofBook.GetB3LeftAmt(),
                S3LeftAmt = hqCBTDepthofBook.GetS3LeftAmt(),
                B4SettlTp = hqCBTDepthofBook.GetB4SettlTp(),
                S4SettlTp = hqCBTDepthofBook.GetS4SettlTp(),
                B4Price = hqCBTDepthofBook.GetB4Price(),
                S4Price = hqCBTDepthofBook.GetS4Price(),
                B4Yield2 = hqCBTDepthofBook.GetB4Yield2(),
                S4Yield2 = hqCBTDepthofBook.GetS4Yield2(),
                B4Amount = hqCBTDepthofBook.GetB4Amount(),
                S4Amount = hqCBTDepthofBook.GetS4Amount(),
                B4LeftAmt = hqCBTDepthofBook.GetB4LeftAmt(),
                S4LeftAmt = hqCBTDepthofBook.GetS4LeftAmt(),
                B5SettlTp = hqCBTDepthofBook.GetB5SettlTp(),
                S5SettlTp = hqCBTDepthofBook.GetS5SettlTp(),
                B5Price = hqCBTDepthofBook.GetB5Price(),
                S5Price = hqCBTDepthofBook.GetS5Price(),
                B5Yield2 = hqCBTDepthofBook.GetB5Yield2(),
                S5Yield2 = hqCBTDepthofBook.GetS5Yield2(),
                B5Amount = hqCBTDepthofBook.GetB5Amount(),
                S5Amount = hqCBTDepthofBook.GetS5Amount(),
                B5LeftAmt = hqCBTDepthofBook.GetB5LeftAmt(),
                S5LeftAmt = hqCBTDepthofBook.GetS5LeftAmt()
            };

            return bankHQCBTDepthofBookSnapshot;
        }

        /// <summary>
        /// 解析 银行间做市行情数据
        /// </summary>
        /// <param name="stockInfo">行情数据接口</param>
        /// <returns></returns>
        public static BankHQCBTNewMarketMakingSnapshot RealTimeInfoToHQCBTNewMarketMaking(this h5apiCharp.CUhqIHQCBTNewMarketMaking hqCBTNewMarketMaking, string marketCode)
        {
            // Market-making copy of five numbered levels per side. Each level carries quote ID,
            // settlement, price, yield, full price, amount, clearing, delivery, currency and party
            // fields, all copied without conversion.
            BankHQCBTNewMarketMakingSnapshot bankHQCBTNewMarketMakingSnapshot = new BankHQCBTNewMarketMakingSnapshot
            {
                ProdCode = hqCBTNewMarketMaking.GetSecurityID(),
                MarketCode = marketCode,
                Symbol = hqCBTNewMarketMaking.GetSymbol(),
                TransTime = hqCBTNewMarketMaking.GetTransTime(),
                SecurityTp = hqCBTNewMarketMaking.GetSecurityTp(),
                B1QuoteID = hqCBTNewMarketMaking.GetB1QuoteID(),
                S1QuoteID = hqCBTNewMarketMaking.GetS1QuoteID(),
                B1SettlTp = hqCBTNewMarketMaking.GetB1SettlTp(),
                S1SettlTp = hqCBTNewMarketMaking.GetS1SettlTp(),
                B1Price = hqCBTNewMarketMaking.GetB1Price(),
                S1Price = hqCBTNewMarketMaking.GetS1Price(),
                B1Yield2 = hqCBTNewMarketMaking.GetB1Yield2(),
                S1Yield2 = hqCBTNewMarketMaking.GetS1Yield2(),
                B1FullPrc = hqCBTNewMarketMaking.GetB1FullPrc(),
                S1FullPrc = hqCBTNewMarketMaking.GetS1FullPrc(),
                B1Amount = hqCBTNewMarketMaking.GetB1Amount(),
                S1Amount = hqCBTNewMarketMaking.GetS1Amount(),
                B1ClMethod = hqCBTNewMarketMaking.GetB1ClMethod(),
                S1ClMethod = hqCBTNewMarketMaking.GetS1ClMethod(),
                B1SettlDt = hqCBTNewMarketMaking.GetB1SettlDt(),
                S1SettlDt = hqCBTNewMarketMaking.GetS1SettlDt(),
                B1DelivTp = hqCBTNewMarketMaking.GetB1DelivTp(),
                S1DelivTp = hqCBTNewMarketMaking.GetS1DelivTp(),
                B1SettCur = hqCBTNewMarketMaking.GetB1SettCur(),
                S1SettCur = hqCBTNewMarketMaking.GetS1SettCur(),
                B1CurRate = hqCBTNewMarketMaking.GetB1CurRate(),
                S1CurRate = hqCBTNewMarketMaking.GetS1CurRate(),
                B1PartyID = hqCBTNewMarketMaking.GetB1PartyID(),
                S1PartyID = hqCBTNewMarketMaking.GetS1PartyID(),
                B1TraderID = hqCBTNewMarketMaking.GetB1TraderID(),
                S1TraderID = hqCBTNewMarketMaking.GetS1TraderID(),
                B2QuoteID = hqCBTNewMarketMaking.GetB2QuoteID(),
                S2QuoteID = hqCBTNewMarketMaking.GetS2QuoteID(),
                B2SettlTp = hqCBTNewMarketMaking.GetB2SettlTp(),
                S2SettlTp = hqCBTNewMarketMaking.GetS2SettlTp(),
                B2Price = hqCBTNewMarketMaking.GetB2Price(),
                S2Price = hqCBTNewMarketMaking.GetS2Price(),
                B2Yield2 = hqCBTNewMarketMaking.GetB2Yield2(),
                S2Yield2 = hqCBTNewMarketMaking.GetS2Yield2(),
                B2FullPrc = hqCBTNewMarketMaking.GetB2FullPrc(),
                S2FullPrc = hqCBTNewMarketMaking.GetS2FullPrc(),
                B2Amount = hqCBTNewMarketMaking.GetB2Amount(),
                S2Amount = hqCBTNewMarketMaking.GetS2Amount(),
                B2ClMethod = hqCBTNewMarketMaking.GetB2ClMethod(),
                S2ClMethod = hqCBTNewMarketMaking.GetS2ClMethod(),
                B2SettlDt = hqCBTNewMarketMaking.GetB2SettlDt(),
                S2SettlDt = hqCBTNewMarketMaking.GetS2SettlDt(),
                B2DelivTp = hqCBTNewMarketMaking.GetB2DelivTp(),
                S2DelivTp = hqCBTNewMarketMaking.GetS2DelivTp(),
                B2SettCur = hqCBTNewMarketMaking.GetB2SettCur(),
                S2SettCur = hqCBTNewMarketMaking.GetS2SettCur(),
                B2CurRate = hqCBTNewMarketMaking.GetB2CurRate(),
                S2CurRate = hqCBTNewMarketMaking.GetS2CurRate(),
                B2PartyID = hqCBTNewMarketMaking.GetB2PartyID(),
                S2PartyID = hqCBTNewMarketMaking.GetS2PartyID(),
                B2TraderID = hqCBTNewMarketMaking.GetB2TraderID(),
                S2TraderID = hqCBTNewMarketMaking.GetS2TraderID(),
                B3QuoteID = hqCBTNewMarketMaking.GetB3QuoteID(),
                S3QuoteID = hqCBTNewMarketMaking.GetS3QuoteID(),
                B3SettlTp = hqCBTNewMarketMaking.GetB3SettlTp(),
                S3SettlTp = hqCBTNewMarketMaking.GetS3SettlTp(),
                B3Price = hqCBTNewMarketMaking.GetB3Price(),
                S3Price = hqCBTNewMarketMaking.GetS3Price(),
                B3Yield2 = hqCBTNewMarketMaking.GetB3Yield2(),
                S3Yield2 = hqCBTNewMarketMaking.GetS3Yield2(),
                B3FullPrc = hqCBTNewMarketMaking.GetB3FullPrc(),
                S3FullPrc = hqCBTNewMarketMaking.GetS3FullPrc(),
                B3Amount = hqCBTNewMarketMaking.GetB3Amount(),
                S3Amount = hqCBTNewMarketMaking.GetS3Amount(),
                B3ClMethod = hqCBTNewMarketMaking.GetB3ClMethod(),
                S3ClMethod = hqCBTNewMarketMaking.GetS3ClMethod(),
                B3SettlDt = hqCBTNewMarketMaking.GetB3SettlDt(),
                S3SettlDt = hqCBTNewMarketMaking.GetS3SettlDt(),
                B3DelivTp = hqCBTNewMarketMaking.GetB3DelivTp(),
                S3DelivTp = hqCBTNewMarketMaking.GetS3DelivTp(),
                B3SettCur = hqCBTNewMarketMaking.GetB3SettCur(),
                S3SettCur = hqCBTNewMarketMaking.GetS3SettCur(),
                B3CurRate = hqCBTNewMarketMaking.GetB3CurRate(),
                S3CurRate = hqCBTNewMarketMaking.GetS3CurRate(),
                B3PartyID = hqCBTNewMarketMaking.GetB3PartyID(),
                S3PartyID = hqCBTNewMarketMaking.GetS3PartyID(),
                B3TraderID = hqCBTNewMarketMaking.GetB3TraderID(),
                S3TraderID = hqCBTNewMarketMaking.GetS3TraderID(),
                B4QuoteID = hqCBTNewMarketMaking.GetB4QuoteID(),
                S4QuoteID = hqCBTNewMarketMaking.GetS4QuoteID(),
                B4SettlTp = hqCBTNewMarketMaking.GetB4SettlTp(),
                S4SettlTp = hqCBTNewMarketMaking.GetS4SettlTp(),
                B4Price = hqCBTNewMarketMaking.GetB4Price(),
                S4Price = hqCBTNewMarketMaking.GetS4Price(),
                B4Yield2 = hqCBTNewMarketMaking.GetB4Yield2(),
                S4Yield2 = hqCBTNewMarketMaking.GetS4Yield2(),
                B4FullPrc = hqCBTNewMarketMaking.GetB4FullPrc(),
                S4FullPrc = hqCBTNewMarketMaking.GetS4FullPrc(),
                B4Amount = hqCBTNewMarketMaking.GetB4Amount(),
                S4Amount = hqCBTNewMarketMaking.GetS4Amount(),
                B4ClMethod = hqCBTNewMarketMaking.GetB4ClMethod(),
                S4ClMethod = hqCBTNewMarketMaking.GetS4ClMethod(),
                B4SettlDt = hqCBTNewMarketMaking.GetB4SettlDt(),
                S4SettlDt = hqCBTNewMarketMaking.GetS4SettlDt(),
                B4DelivTp = hqCBTNewMarketMaking.GetB4DelivTp(),
                S4DelivTp = hqCBTNewMarketMaking.GetS4DelivTp(),
                B4SettCur = hqCBTNewMarketMaking.GetB4SettCur(),
                S4SettCur = hqCBTNewMarketMaking.GetS4SettCur(),
                B4CurRate = hqCBTNewMarketMaking.GetB4CurRate(),
                S4CurRate = hqCBTNewMarketMaking.GetS4CurRate(),
                B4PartyID = hqCBTNewMarketMaking.GetB4PartyID(),
                S4PartyID = hqCBTNewMarketMaking.GetS4PartyID(),
                B4TraderID = hqCBTNewMarketMaking.GetB4TraderID(),
                S4TraderID = hqCBTNewMarketMaking.GetS4TraderID(),
                B5QuoteID = hqCBTNewMarketMaking.GetB5QuoteID(),
                S5QuoteID = hqCBTNewMarketMaking.GetS5QuoteID(),
                B5SettlTp = hqCBTNewMarketMaking.GetB5SettlTp(),
                S5SettlTp = hqCBTNewMarketMaking.GetS5SettlTp(),
                B5Price = hqCBTNewMarketMaking.GetB5Price(),
                S5Price = hqCBTNewMarketMaking.GetS5Price(),
                B5Yield2 = hqCBTNewMarketMaking.GetB5Yield2(),
                S5Yield2 = hqCBTNewMarketMaking.GetS5Yield2(),
                B5FullPrc = hqCBTNewMarketMaking.GetB5FullPrc(),
                S5FullPrc = hqCBTNewMarketMaking.GetS5FullPrc(),
                B5Amount = hqCBTNewMarketMaking.GetB5Amount(),
                S5Amount = hqCBTNewMarketMaking.GetS5Amount(),
                B5ClMethod = hqCBTNewMarketMaking.GetB5ClMethod(),
                S5ClMethod = hqCBTNewMarketMaking.GetS5ClMethod(),
                B5SettlDt = hqCBTNewMarketMaking.GetB5SettlDt(),
                S5SettlDt = hqCBTNewMarketMaking.GetS5SettlDt(),
                B5DelivTp = hqCBTNewMarketMaking.GetB5DelivTp(),
                S5DelivTp = hqCBTNewMarketMaking.GetS5DelivTp(),
                B5SettCur = hqCBTNewMarketMaking.GetB5SettCur(),
                S5SettCur = hqCBTNewMarketMaking.GetS5SettCur(),
                B5CurRate = hqCBTNewMarketMaking.GetB5CurRate(),
                S5CurRate = hqCBTNewMarketMaking.GetS5CurRate(),
                B5PartyID = hqCBTNewMarketMaking.GetB5PartyID(),
                S5PartyID = hqCBTNewMarketMaking.GetS5PartyID(),
                B5TraderID = hqCBTNewMarketMaking.GetB5TraderID(),
                S5TraderID = hqCBTNewMarketMaking.GetS5TraderID()
            };

            return bankHQCBTNewMarketMakingSnapshot;
        }

        /// <summary>
        /// 解析 银行间止损委托房行情数据
        /// </summary>
        /// <param name="stockInfo">行情数据接口</param>
        /// <returns></returns>
        public static BankHQCBTWDHBSnapshot RealTimeInfoToHQCBTWDHB(this h5apiCharp.CUhqIHQCBTWDHB hqCBTWDHB, string marketCode)
        {
            // Copies five levels per side. The first offer price is read through GetS1Price1,
            // while the other levels use the plain GetSnPrice getters.
            BankHQCBTWDHBSnapshot bankHQCBTWDHBSnapshot = new BankHQCBTWDHBSnapshot
            {
                ProdCode = hqCBTWDHB.GetSecurityID(),
                MarketCode = marketCode,
                SettlTp = hqCBTWDHB.GetSettlTp(),
                TransTime = hqCBTWDHB.GetTransTime(),
                B1Type = hqCBTWDHB.GetB1Type(),
                S1Type = hqCBTWDHB.GetS1Type(),
                B1QuoteID = hqCBTWDHB.GetB1QuoteID(),
                S1QuoteID = hqCBTWDHB.GetS1QuoteID(),
                B1Price = hqCBTWDHB.GetB1Price(),
                S1Price = hqCBTWDHB.GetS1Price1(),
                B1Yield2 = hqCBTWDHB.GetB1Yield2(),
                S1Yield2 = hqCBTWDHB.GetS1Yield2(),
                B1Amount = hqCBTWDHB.GetB1Amount(),
                S1Amount = hqCBTWDHB.GetS1Amount(),
                B1DelivTp = hqCBTWDHB.GetB1DelivTp(),
                S1DelivTp = hqCBTWDHB.GetS1DelivTp(),
                B1Comment = hqCBTWDHB.GetB1Comment(),
                S1Comment = hqCBTWDHB.GetS1Comment(),
                B1BrokerTp = hqCBTWDHB.GetB1BrokerTp(),
                S1BrokerTp = hqCBTWDHB.GetS1BrokerTp(),
                B2Type = hqCBTWDHB.GetB2Type(),
                S2Type = hqCBTWDHB.GetS2Type(),
                B2QuoteID = hqCBTWDHB.GetB2QuoteID(),
                S2QuoteID = hqCBTWDHB.GetS2QuoteID(),
                B2Price = hqCBTWDHB.GetB2Price(),
                S2Price = hqCBTWDHB.GetS2Price(),
                B2Yield2 = hqCBTWDHB.GetB2Yield2(),
                S2Yield2 = hqCBTWDHB.GetS2Yield2(),
                B2Amount = hqCBTWDHB.GetB2Amount(),
                S2Amount = hqCBTWDHB.GetS2Amount(),
                B2DelivTp = hqCBTWDHB.GetB2DelivTp(),
                S2DelivTp = hqCBTWDHB.GetS2DelivTp(),
                B2Comment = hqCBTWDHB.GetB2Comment(),
                S2Comment = hqCBTWDHB.GetS2Comment(),
                B2BrokerTp = hqCBTWDHB.GetB2BrokerTp(),
                S2BrokerTp = hqCBTWDHB.GetS2BrokerTp(),
                B3Type = hqCBTWDHB.GetB3Type(),
                S3Type = hqCBTWDHB.GetS3Type(),
                B3QuoteID = hqCBTWDHB.GetB3QuoteID(),
                S3QuoteID = hqCBTWDHB.GetS3QuoteID(),
                B3Price = hqCBTWDHB.GetB3Price(),
                S3Price = hqCBTWDHB.GetS3Price(),
                B3Yield2 = hqCBTWDHB.GetB3Yield2(),
                S3Yield2 = hqCBTWDHB.GetS3Yield2(),
                B3Amount = hqCBTWDHB.GetB3Amount(),
                S3Amount = hqCBTWDHB.GetS3Amount(),
                B3DelivTp = hqCBTWDHB.GetB3DelivTp(),
                S3DelivTp = hqCBTWDHB.GetS3DelivTp(),
                B3Comment = hqCBTWDHB.GetB3Comment(),
                S3Comment = hqCBTWDHB.GetS3Comment(),
                B3BrokerTp = hqCBTWDHB.GetB3BrokerTp(),
                S3BrokerTp = hqCBTWDHB.GetS3BrokerTp(),
                B4Type = hqCBTWDHB.GetB4Type(),
                S4Type = hqCBTWDHB.GetS4Type(),
                B4QuoteID = hqCBTWDHB.GetB4QuoteID(),
                S4QuoteID = hqCBTWDHB.GetS4QuoteID(),
                B4Price = hqCBTWDHB.GetB4Price(),
                S4Price = hqCBTWDHB.GetS4Price(),
                B4Yield2 = hqCBTWDHB.GetB4Yield2(),
                S4Yield2 = hqCBTWDHB.GetS4Yield2(),
                B4Amount = hqCBTWDHB.GetB4Amount(),
                S4Amount = hqCBTWDHB.GetS4Amount(),
                B4DelivTp = hqCBTWDHB.GetB4DelivTp(),
                S4DelivTp = hqCBTWDHB.GetS4DelivTp(),
                B4Comment = hqCBTWDHB.GetB4Comment(),
                S4Comment = hqCBTWDHB.GetS4Comment(),
                B4BrokerTp = hqCBTWDHB.GetB4BrokerTp(),
                S4BrokerTp = hqCBTWDHB.GetS4BrokerTp(),
                B5Type = hqCBTWDHB.GetB5Type(),
                S5Type = hqCBTWDHB.GetS5Type(),
                B5QuoteID = hqCBTWDHB.GetB5QuoteID(),
                S5QuoteID = hqCBTWDHB.GetS5QuoteID(),
                B5Price = hqCBTWDHB.GetB5Price(),
                S5Price = hqCBTWDHB.GetS5Price(),
                B5Yield2 = hqCBTWDHB.GetB5Yield2(),
                S5Yield2 = hqCBTWDHB.GetS5Yield2(),
                B5Amount = hqCBTWDHB.GetB5Amount(),
                S5Amount = hqCBTWDHB.GetS5Amount(),
                B5DelivTp = hqCBTWDHB.GetB5DelivTp(),
                S5DelivTp = hqCBTWDHB.GetS5DelivTp(),
                B5Comment = hqCBTWDHB.GetB5Comment(),
                S5Comment = hqCBTWDHB.GetS5Comment(),
                B5BrokerTp = hqCBTWDHB.GetB5BrokerTp(),
                S5BrokerTp = hqCBTWDHB.GetS5BrokerTp()
            };

            return bankHQCBTWDHBSnapshot;
        }

        /// <summary>
        /// 解析 银行间双向报价回复行情数据
        /// </summary>
        /// <param name="stockInfo">行情数据接口</param>
        /// <returns></returns>
        public static BankHQCBTSumscopeTwoWayQuoteSnapshot RealTimeInfoToHQCBTSumscopeTwoWayQuote(this h5apiCharp.CUhqIHQCBTSumscopeTwoWayQuote hqCBTSumscopeTwoWayQuote, string marketCode)
        {
            // Two-way quote copy with a single bid and offer side. ProdCode comes from the
            // security ID.
            BankHQCBTSumscopeTwoWayQuoteSnapshot bankHQCBTSumscopeTwoWayQuoteSnapshot = new BankHQCBTSumscopeTwoWayQuoteSnapshot
            {
                ProdCode = hqCBTSumscopeTwoWayQuote.GetSecurityID(),
                MarketCode = marketCode,
                Symbol = hqCBTSumscopeTwoWayQuote.GetSymbol(),
                QuoteTime = hqCBTSumscopeTwoWayQuote.GetQuoteTime(),
                BidSize = hqCBTSumscopeTwoWayQuote.GetBidSize(),
                OfferSize = hqCBTSumscopeTwoWayQuote.GetOfferSize(),
                BidYield = hqCBTSumscopeTwoWayQuote.GetBidYield(),
                OfferYield = hqCBTSumscopeTwoWayQuote.GetOfferYield(),
                BidNetPrice = hqCBTSumscopeTwoWayQuote.GetBidNetPrice(),
                OfferNetPrice = hqCBTSumscopeTwoWayQuote.GetOfferNetPrice(),
                BidComment = hqCBTSumscopeTwoWayQuote.GetBidComment(),
                OfferComment = hqCBTSumscopeTwoWayQuote.GetOfferComment(),
                BrokerType = hqCBTSumscopeTwoWayQuote.GetBrokerType()
            };

            return bankHQCBTSumscopeTwoWayQuoteSnapshot;
        }
        #endregion

        #region H5 API 银行间做市数据解析
        /// <summary>
        /// 解析 银行间做市行情数据
        /// </summary>
        /// <param name="cUhqIHQCBTMarketMaking"> 行情数据接口</param>
        /// <param name="marketCode">市场代码</param>
        /// <returns></returns>
        public static BankHQCBTMarketMaking ToBankHQCBTMarketMaking(this h5apiCharp.CUhqIHQCBTMarketMaking cUhqIHQCBTMarketMaking, string marketCode)
        {
            // Copies the market-making record as it stands. ProdCode is set afterwards from
            // Symbol, not from SecurityID as in the converters above.
            var bankHQCBTMarketMakingSnapshot = new BankHQCBTMarketMaking
            {
                BLegDType = cUhqIHQCBTMarketMaking.GetBLegDType(),
                BLegOrdQty = cUhqIHQCBTMarketMaking.GetBLegOrdQty(),
                BLegPrice = cUhqIHQCBTMarketMaking.GetBLegPrice(),
                BLegPrin = cUhqIHQCBTMarketMaking.GetBLegPrin(),
                BLegTPrcpl = cUhqIHQCBTMarketMaking.GetBLegTPrcpl(),
                BLegType = cUhqIHQCBTMarketMaking.GetBLegType(),
                BlegYield = cUhqIHQCBTMarketMaking.GetBlegYield(),
                BPartyID = cUhqIHQCBTMarketMaking.GetBPartyID(),
                BPartyNm = cUhqIHQCBTMarketMaking.GetBPartyNm(),
                BTrdName = cUhqIHQCBTMarketMaking.GetBTrdName(),
                ID = cUhqIHQCBTMarketMaking.GetID(),
                QStatus = cUhqIHQCBTMarketMaking.GetQStatus(),
                QuoteTime = cUhqIHQCBTMarketMaking.GetQuoteTime(),
                SecurityID = cUhqIHQCBTMarketMaking.GetSecurityID(),
                Side = cUhqIHQCBTMarketMaking.GetSide(),
                SLegDType = cUhqIHQCBTMarketMaking.GetSLegDType(),
                SLegOrdQty = cUhqIHQCBTMarketMaking.GetSLegOrdQty(),
                SLegPrice = cUhqIHQCBTMarketMaking.GetSLegPrice(),
                SLegPrin = cUhqIHQCBTMarketMaking.GetSLegPrin(),
                SLegTPrcpl = cUhqIHQCBTMarketMaking.GetSLegTPrcpl(),
                SLegType = cUhqIHQCBTMarketMaking.GetSLegType(),
                SlegYield = cUhqIHQCBTMarketMaking.GetSlegYield(),
                Symbol = cUhqIHQCBTMarketMaking.GetSymbol(),
                TransTime = cUhqIHQCBTMarketMaking.GetTransTime()
            };

            // ProdCode is assigned after the initializer because it copies Symbol from the object
            // that has just been built.
            bankHQCBTMarketMakingSnapshot.ProdCode = bankHQCBTMarketMakingSnapshot.Symbol;
            bankHQCBTMarketMakingSnapshot.MarketCode = marketCode;

            return bankHQCBTMarketMakingSnapshot;
        }

        /// <summary>
        /// 解析 银行间最新逐笔行情数据BankHQCBTMarketOrder
        /// </summary>
        /// <param name="BankHQCBTMarketOrder"> 行情数据接口</param>
        /// <param name="marketCode">市场代码</param>
        /// <returns></returns>
        public static BankHQCBTMarketOrder ToBankHQCBTMarketOrder(this h5apiCharp.CUhqIHQCBTMarketOrder cUhqIHQCBTMarketOrder, string marketCode)
        {
            // Copies the trade record field by field, without conversion.
            var bankHQCBTMarketOrderSnapshot = new BankHQCBTMarketOrder
            {
                ExecID = cUhqIHQCBTMarketOrder.GetExecID(),
                ExecType = cUhqIHQCBTMarketOrder.GetExecType(),
                LastQty = cUhqIHQCBTMarketOrder.GetLastQty(),
                Price = cUhqIHQCBTMarketOrder.GetPrice(),
                SecurityID = cUhqIHQCBTMarketOrder.GetSecurityID(),
                Side = cUhqIHQCBTMarketOrder.GetSide(),
                Symbol = cUhqIHQCBTMarketOrder.GetSymbol(),
                TradeDate = cUhqIHQCBTMarketOrder.GetTradeDate(),
                TradeTime = cUhqIHQCBTMarketOrder.GetTradeTime(),
                TradeType = cUhqIHQCBTMarketOrder.GetTradeType(),
                TransTime = cUhqIHQCBTMarketOrder.GetTransTime(),
                TrMethod = cUhqIHQCBTMarketOrder.GetTrMethod(),
                Yld2 = cUhqIHQCBTMarketOrder.GetYld2()
            };

            // As for market making, ProdCode comes from Symbol rather than SecurityID.
            bankHQCBTMarketOrderSnapshot.ProdCode = bankHQCBTMarketOrderSnapshot.Symbol;
            bankHQCBTMarketOrderSnapshot.MarketCode = marketCode;

            return bankHQCBTMarketOrderSnapshot;
        }
        #endregion

        /// <summary>
        /// Returns true only for an exact, case-sensitive match with one of nine MIC strings;
        /// anything else, including null, gives false. The real-time parser uses it to choose the
        /// change base and the lot divisor.
        /// </summary>
        private static bool IsFutureOrOptionData(string mic)
        {
            return
                   mic == "XZCE"
                   || mic == "XSGE"
                   || mic == "XDCE"
                   || mic == "CCFX"
                   || mic == "XSHO"
                   || mic == "XDCE-O"
                   || mic == "XZCE-O"
                   || mic == "XSZO"
                   || mic == "CCFX-O";
        }

        /// <summary>
        /// Lock object used only by RealTimeInfoToSpotData. Because it is static, it serialises
        /// those calls across all instruments rather than per instrument.
        /// </summary>
        private static object _locker = new object();

    }
}
