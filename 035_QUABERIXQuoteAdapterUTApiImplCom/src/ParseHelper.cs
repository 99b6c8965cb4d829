/*
 * Converts a FullQuote feed record into a QuoteSnapshot. It reuses the snapshot already held in
 * the shared static cachedData for the same market and product, so repeated records update one
 * object in place. ParseToSpotData splits the stock code, resolves the market and attaches market
 * info through UpdateMarketInfo. It then drops records whose timestamp is unchanged, copies
 * prices, converts volumes to hands, recomputes change, maps trading status and rebuilds the bid
 * and offer depth lists. cachedData must be assigned before the first call, because both methods
 * dereference it.
 */
using QUABERIX.Common.Models;
using QUABERIX.QuoteAdapter.QuoteCommon;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using utapiCsharp;

namespace QUABERIX.QuoteAdapter.UTApiImpl.Common
{
    /// <summary>
    /// Parse FullQuote to QuoteSnapshot
    /// </summary>
    internal static class ParseHelper
    {
        /// <summary>
        /// Shared by every call; supplies existing snapshots and market type records.
        /// </summary>
        internal static QuoteData cachedData;
        public static QuoteSnapshot ParseToSpotData(this FullQuote stockInfo)
        {
            // The code must contain a dot, since codeArr[1] is read; for "ABC.XY" the product is
            // "ABC" and "XY" is the market type passed to the lookup.
            string[] codeArr = stockInfo.StockCode.Split(new char[] { '.' });
            string prodCode = codeArr[0];
            string marketCode = MarketTypeHelper.GetMicFromUTMarketType(codeArr[1]);

            // A cached snapshot is mutated and returned directly; a newly created one is not added
            // to the cache by this method.
            QuoteSnapshot quoteData = cachedData.GetQuoteSnapshot(marketCode, prodCode);
            if (quoteData == null)
            {
                quoteData = new QuoteSnapshot() { ProdCode = prodCode, MarketCode = marketCode };
            }
            // MarketInfo is filled only when it is missing and MarketCode contains a dot, so the
            // lookup is retried on later calls until it succeeds.
            ParseHelper.UpdateMarketInfo(quoteData);
            if (quoteData.MarketInfo != null)
            {
                var marketInfo = quoteData.MarketInfo;
                int pricePrecision = marketInfo.PricePrecision;
            }
            //检查时间戳，如果没有更新则不推送 
            long ts = Convert.ToInt64(stockInfo.TimeStamp.ToString().PadLeft(6, '0') + "000");
            // ts is the feed timestamp padded to six digits with "000" appended, so 93000 becomes
            // 093000000; an unchanged value returns null, and callers must treat null as nothing
            // to push.
            if (quoteData.TimeStamp == ts)
            {
                return null;
            }
            // Stored before any other field so the next identical record is dropped.
            quoteData.TimeStamp = ts;
            string[] formats = new string[] { "yyyyMMddHHmmssfff" };
            DateTime dataTime;

            // Today's local date plus ts padded to nine digits, for example 20xxMMdd + 093000000
            // read as 09:30:00.000; if parsing fails, DataTime keeps its previous value.
            if (DateTime.TryParseExact(DateTime.Now.ToString("yyyyMMdd") + quoteData.TimeStamp.ToString().PadLeft(9, '0'), formats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dataTime))
            {
                quoteData.DataTime = dataTime;
            }

            quoteData.TradeMinutes = stockInfo.MarketDate;
            quoteData.DownPrice = (decimal)stockInfo.DownPrice;
            // Fixed lot size of 100 used as the divisor for every volume below, so volumes are
            // reported in hands.
            quoteData.SharesPerHand = 100;
            quoteData.HighPrice = (decimal)stockInfo.HighPrice;
            quoteData.LastPrice = (decimal)stockInfo.LastPrice;
            quoteData.LowPrice = (decimal)stockInfo.LowPrice;
            quoteData.OpenPrice = (decimal)stockInfo.OpenPrice;
            quoteData.PreClose = (decimal)stockInfo.PrevPrice;
            quoteData.UpPrice = (decimal)stockInfo.UpPrice;
            quoteData.Change = (decimal)stockInfo.UpDown;
            // Both fields start as the feed's UpDown value and are overwritten below only when
            // both prices are known.
            quoteData.ChangePct = (decimal)stockInfo.UpDown;

            quoteData.TotalAmount = (decimal)(stockInfo.TotalVolume / quoteData.SharesPerHand);
            quoteData.TotalBalance = (decimal)(stockInfo.TotalAmount);

            quoteData.WAvgPrice = (decimal)stockInfo.AvgPrice;
            // The zero checks avoid dividing by a zero previous close; for last 10.50 and previous
            // 10.00, Change is 0.50 and ChangePct is 0.50 / 10.00 * 100, formatted as "5.00" and
            // therefore 5.00.
            if (stockInfo.LastPrice != 0 && stockInfo.PrevPrice != 0)
            {
                quoteData.Change = (decimal)(stockInfo.LastPrice - stockInfo.PrevPrice);
                quoteData.ChangePct =
                Convert.ToDecimal((quoteData.Change / (decimal)stockInfo.PrevPrice * 100).ToString("F2"));
            }
            // Any status other than 0 or 1 leaves TradeStatus as it was on the cached snapshot, or
            // at its default on a new one.
            switch (stockInfo.MarketStatus)
            {
                case 0:
                    quoteData.TradeStatus = TradeStatus.Suspend;
                    break;
                case 1:
                    quoteData.TradeStatus = TradeStatus.Trade;
                    break;
                default:
                    break;
            }
            // Levels 1 to 5 are always added, even at a zero price; levels 6 to 10 are added only
            // when their price is nonzero, each checked on its own, so the list holds 5 to 10
            // entries.
            var bidList = new List<BidOfferInfo>();
            bidList.Add(new BidOfferInfo() { No = 1, Price = (decimal)stockInfo.BidPrice1, Amount = (long)(stockInfo.BidVolume1 / quoteData.SharesPerHand) });
            bidList.Add(new BidOfferInfo() { No = 2, Price = (decimal)stockInfo.BidPrice2, Amount = (long)(stockInfo.BidVolume2 / quoteData.SharesPerHand) });
            bidList.Add(new BidOfferInfo() { No = 3, Price = (decimal)stockInfo.BidPrice3, Amount = (long)(stockInfo.BidVolume3 / quoteData.SharesPerHand) });
            bidList.Add(new BidOfferInfo() { No = 4, Price = (decimal)stockInfo.BidPrice4, Amount = (long)(stockInfo.BidVolume4 / quoteData.SharesPerHand) });
            bidList.Add(new BidOfferInfo() { No = 5, Price = (decimal)stockInfo.BidPrice5, Amount = (long)(stockInfo.BidVolume5 / quoteData.SharesPerHand) });
            if (stockInfo.BidPrice6 != 0) bidList.Add(new BidOfferInfo() { No = 6, Price = (decimal)stockInfo.BidPrice6, Amount = (long)(stockInfo.BidVolume6 / quoteData.SharesPerHand) });
            if (stockInfo.BidPrice7 != 0) bidList.Add(new BidOfferInfo() { No = 7, Price = (decimal)stockInfo.BidPrice7, Amount = (long)(stockInfo.BidVolume7 / quoteData.SharesPerHand) });
            if (stockInfo.BidPrice8 != 0) bidList.Add(new BidOfferInfo() { No = 8, Price = (decimal)stockInfo.BidPrice8, Amount = (long)(stockInfo.BidVolume8 / quoteData.SharesPerHand) });
            if (stockInfo.BidPrice9 != 0) bidList.Add(new BidOfferInfo() { No = 9, Price = (decimal)stockInfo.BidPrice9, Amount = (long)(stockInfo.BidVolume9 / quoteData.SharesPerHand) });
            if (stockInfo.BidPrice10 != 0) bidList.Add(new BidOfferInfo() { No = 10, Price = (decimal)stockInfo.BidPrice10, Amount = (long)(stockInfo.BidVolume10 / quoteData.SharesPerHand) });

            // The first bid level is also exposed as the best buy price and size.
            quoteData.BuyPrice = (decimal)stockInfo.BidPrice1;
            quoteData.BuySize = (decimal)(stockInfo.BidVolume1 / quoteData.SharesPerHand);
            quoteData.BidInfos = bidList;
            // The offer side follows the same rule: five fixed levels and optional levels 6 to 10.
            var askList = new List<BidOfferInfo>();
            askList.Add(new BidOfferInfo() { No = 1, Price = (decimal)stockInfo.OfferPrice1, Amount = (long)(stockInfo.OfferVolume1 / quoteData.SharesPerHand) });
            askList.Add(new BidOfferInfo() { No = 2, Price = (decimal)stockInfo.OfferPrice2, Amount = (long)(stockInfo.OfferVolume2 / quoteData.SharesPerHand) });
            askList.Add(new BidOfferInfo() { No = 3, Price = (decimal)stockInfo.OfferPrice3, Amount = (long)(stockInfo.OfferVolume3 / quoteData.SharesPerHand) });
            askList.Add(new BidOfferInfo() { No = 4, Price = (decimal)stockInfo.OfferPrice4, Amount = (long)(stockInfo.OfferVolume4 / quoteData.SharesPerHand) });
            askList.Add(new BidOfferInfo() { No = 5, Price = (decimal)stockInfo.OfferPrice5, Amount = (long)(stockInfo.OfferVolume5 / quoteData.SharesPerHand) });
            if (stockInfo.OfferPrice6 != 0) askList.Add(new BidOfferInfo() { No = 6, Price = (decimal)stockInfo.OfferPrice6, Amount = (long)(stockInfo.OfferVolume6 / quoteData.SharesPerHand) });
            if (stockInfo.OfferPrice7 != 0) askList.Add(new BidOfferInfo() { No = 7, Price = (decimal)stockInfo.OfferPrice7, Amount = (long)(stockInfo.OfferVolume7 / quoteData.SharesPerHand) });
            if (stockInfo.OfferPrice8 != 0) askList.Add(new BidOfferInfo() { No = 8, Price = (decimal)stockInfo.OfferPrice8, Amount = (long)(stockInfo.OfferVolume8 / quoteData.SharesPerHand) });
            if (stockInfo.OfferPrice9 != 0) askList.Add(new BidOfferInfo() { No = 9, Price = (decimal)stockInfo.OfferPrice9, Amount = (long)(stockInfo.OfferVolume9 / quoteData.SharesPerHand) });
            if (stockInfo.OfferPrice10 != 0) askList.Add(new BidOfferInfo() { No = 10, Price = (decimal)stockInfo.OfferPrice10, Amount = (long)(stockInfo.OfferVolume10 / quoteData.SharesPerHand) });
            // The first offer level is also exposed as the best sell price and size.
            quoteData.SellPrice = (decimal)stockInfo.OfferPrice1;
            quoteData.SellSize = (decimal)(stockInfo.OfferVolume1 / quoteData.SharesPerHand);
            quoteData.OfferInfos = askList;
            return quoteData;
        }

        /// <summary>
        /// Splits MarketCode at its first dot into a market code and a market type, so "X.Y" looks
        /// up ("X", "Y"); it does nothing when MarketInfo is already set or there is no dot.
        /// </summary>
        public static void UpdateMarketInfo(QuoteSnapshot quoteData)
        {
            if (quoteData != null && quoteData.MarketInfo == null)
            {
                int dotIndex = quoteData.MarketCode.IndexOf('.');
                if (dotIndex == -1)
                {
                    return;
                }
                string marKetCode = dotIndex == -1 ? quoteData.MarketCode :
                    quoteData.MarketCode.Substring(0, dotIndex);
                string marKetType = quoteData.MarketCode.Substring(dotIndex + 1, quoteData.MarketCode.Length - dotIndex - 1);

                // A null result leaves MarketInfo empty, so the next call attempts the lookup
                // again.
                quoteData.MarketInfo = cachedData.GetMarketTypes(marKetCode, marKetType);
            }
        }
    }
}
