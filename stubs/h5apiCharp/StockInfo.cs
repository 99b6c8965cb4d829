// Stands in for the H5 quote API's .NET wrapper (h5apiCharp): the handle of one security, with the data of it
// last fetched from the H5QuoteServer stand-in, and the batch of current data that GetRealTimeEx fills.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using H5QuoteServer;

namespace h5apiCharp
{
    public class CH5IStockInfo
    {
        /// <summary>Result (function) ids of the data kinds a request or push delivers.</summary>
        public const int RESULT_BIDOFFER = 3;
        public const int RESULT_SIMPLEQUOTE = 5;
        public const int RESULT_TREND = 9;
        public const int RESULT_KLINE = 10;

        internal readonly H5Market Market;
        internal readonly CH5IStockInitInfo Init;
        private readonly object sync = new object();
        private CH5ISimpleQuote simpleQuote;
        private CH5IBidOffer bidOffer;
        private CH5ISimpleTrend trend;
        private CH5IKInfo kInfo;

        internal CH5IStockInfo(H5Market market, CH5IStockInitInfo init)
        {
            Market = market;
            Init = init;
        }

        internal string Code { get { return Init.Code; } }

        private IQuoteService Service { get { return Market.Connection.Service; } }

        public CH5IStockInitInfo GetInItInfo() { return Init; }

        public CH5ISimpleQuote GetSimpleQuoteInfo(H5_RECV_FUNCTIONDelegate recv, int connectId)
        {
            Refresh();
            Answer(recv, RESULT_SIMPLEQUOTE, connectId);
            return GetSimpleQuoteInfoCache();
        }

        public CH5ISimpleQuote GetSimpleQuoteInfoCache() { lock (sync) return simpleQuote; }

        public CH5IBidOffer GetBidOffer(H5_RECV_FUNCTIONDelegate recv, int connectId)
        {
            Refresh();
            Answer(recv, RESULT_BIDOFFER, connectId);
            return GetBidOfferCache();
        }

        public CH5IBidOffer GetBidOfferCache() { lock (sync) return bidOffer; }

        /// <summary>The intraday trend of the latest trade date.</summary>
        public CH5ISimpleTrend GetSimpleTrendInfo(H5_RECV_FUNCTIONDelegate recv, int connectId)
        {
            Refresh();
            CH5ISimpleQuote q = GetSimpleQuoteInfoCache();
            CH5ISimpleTrend t = q == null ? null : LoadTrend(q.InitDate);
            lock (sync) trend = t;
            Answer(recv, RESULT_TREND, connectId);
            return t;
        }

        /// <summary>The intraday trend of the date (yyyyMMdd).</summary>
        public CH5ISimpleTrend GetHisSimpleTrendInfo(string date, H5_RECV_FUNCTIONDelegate recv, int connectId)
        {
            int day;
            if (!int.TryParse(date, NumberStyles.None, CultureInfo.InvariantCulture, out day))
                return null;
            CH5ISimpleTrend t = LoadTrend(day);
            Answer(recv, RESULT_TREND, connectId);
            return t;
        }

        public CH5ISimpleTrend GetSimpleTrendCache() { lock (sync) return trend; }

        /// <summary>
        /// Candles of the period (the API's K types: 1, 5, 15, 30, 60 minutes = 1..5, day 7, week 8,
        /// month 9). Direction 0 reads back from the newest: the answer ends offset candles before
        /// it and holds at most *number; another direction reads forward from the offset-th oldest.
        /// *number comes back as the count answered. Null for a period the server does not make.
        /// </summary>
        public unsafe CH5IKInfo GetKInfo(int kType, int direction, int offset, int* number, H5_RECV_FUNCTIONDelegate recv, int connectId)
        {
            KLinePeriod period;
            if (!ToPeriod(kType, out period) || Service == null)
            {
                *number = 0;
                return null;
            }
            IList<Bar> bars = Service.GetKLines(Init.Code, Market.Mic, period, null, null, 0) ?? new List<Bar>();
            var all = new CH5IKInfo();
            all.All.AddRange(bars.Select(b => ToCandle(b, period)));
            all.GetKInfo(kType, direction, offset, number);
            var answer = new CH5IKInfo();
            for (int i = 0; i < *number; i++)
                answer.All.Add(all.GetKInfoByIndex(i));
            lock (sync) kInfo = answer;
            Answer(recv, RESULT_KLINE, connectId);
            return answer;
        }

        public CH5IKInfo GetKLineCache() { lock (sync) return kInfo; }

        // Kinds the stand-in server does not carry: NEEQ quotes, block trades, bond peer quotes,
        // Hong Kong breakers and the post-close quotes. The API answers null for them.
        public CH5INEEQZSLevelQuote GetNEEQZSLevelQuote(H5_RECV_FUNCTIONDelegate recv, int connectId) { return null; }
        public CH5INEEQZSLevelQuote GetNEEQZSLevelQuoteCache() { return null; }
        public CH5INEEQZSOrderQuote GetNEEQZSOrderQuote(H5_RECV_FUNCTIONDelegate recv, int connectId) { return null; }
        public CH5INEEQZSOrderQuote GetNEEQZSOrderQuoteCache() { return null; }
        public CH5INEEQXYOrderQuote GetNEEQXYOrderQuote(H5_RECV_FUNCTIONDelegate recv, int connectId) { return null; }
        public CH5INEEQXYOrderQuote GetNEEQXYOrderQuoteCache() { return null; }
        public CH5INEEQZSOrderLevelQuote GetNEEQZSOrderLevelQuote(H5_RECV_FUNCTIONDelegate recv, int connectId) { return null; }
        public CH5INEEQZSOrderLevelQuote GetNEEQZSOrderLevelQuoteCache() { return null; }
        public CH5IRealTimeByClose GetByCloseBlockTrade(H5_RECV_FUNCTIONDelegate recv, int connectId) { return null; }
        public CH5IRealTimeByClose GetRealTimeByCloseCache() { return null; }
        public CH5IRealTimeByAverage GetByAverageBlockTrade(H5_RECV_FUNCTIONDelegate recv, int connectId) { return null; }
        public CH5IRealTimeByAverage GetRealTimeByAverageCache() { return null; }
        public StockSource GetGsdbjNapHq(H5_RECV_FUNCTIONDelegate recv, int connectId) { return null; }
        public StockSource GetGsdbjNapHqCache() { return null; }
        public CH5IVCMStockBreakerInfo GetBreakerVCM(H5_RECV_FUNCTIONDelegate recv, int connectId) { return null; }
        public CH5IVCMStockBreakerInfo GetBreakerVCMCache() { return null; }
        public CH5ICASStockBreakerInfo GetBreakerCAS(H5_RECV_FUNCTIONDelegate recv, int connectId) { return null; }
        public CH5ICASStockBreakerInfo GetBreakerCASCache() { return null; }
        public CH5IPOSStockBreakerInfo GetBreakerPOS(H5_RECV_FUNCTIONDelegate recv, int connectId) { return null; }
        public CH5IPOSStockBreakerInfo GetBreakerPOSCache() { return null; }
        public CUhqISHPHDJHQ GetShPhdjHq() { return null; }
        public CUhqISzSpjPHDJHQ GetSzSpjPHDJHQ() { return null; }
        public CUhqISzCjlPHDJHQ GetSzCjlPHDJHQ() { return null; }
        public CUhqISzPHDJHQ GetSzPHDJHQ() { return null; }

        /// <summary>Fetches the current snapshot; false when the server has none.</summary>
        internal bool Refresh()
        {
            IQuoteService service = Service;
            Snapshot s = service == null ? null : service.GetSnapshot(Init.Code, Market.Mic);
            if (s == null)
                return false;
            Update(s);
            return true;
        }

        /// <summary>Takes a fetched or pushed snapshot into the quote and book caches.</summary>
        internal void Update(Snapshot s)
        {
            var q = new CH5ISimpleQuote
            {
                StockStatus = 0,
                TradeStatus = 0,
                Open = s.Open,
                High = s.High,
                Low = s.Low,
                Last = s.Last,
                Prev = s.PreClose,
                // The data file has no settlement price: the previous close stands for it.
                PreSettle = s.PreClose,
                Avg = s.Volume > 0 ? s.Turnover / s.Volume : s.Last,
                // As the quote adapters read the native record: the turnover under Volume, the shares traded under Amount.
                Volume = s.Turnover,
                Amount = s.Volume,
                CurrentAmount = s.Turnover,
                Minutes = s.Time.Hour * 60 + s.Time.Minute,
                Second = s.Time.Second,
                InitDate = int.Parse(s.Time.ToString("yyyyMMdd", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture),
                Timestamp = uint.Parse(s.Time.ToString("HHmmssfff", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture),
                Hand = 100,
                TotalBuy = (ulong)s.BidVolumes.Sum(),
                TotalSell = (ulong)s.AskVolumes.Sum()
            };
            var b = new CH5IBidOffer();
            for (int i = 0; i < s.BidPrices.Length; i++)
                b.Bids.Add(new CH5LevelInfoInt64 { Price = s.BidPrices[i], Volume = s.BidVolumes[i] });
            for (int i = 0; i < s.AskPrices.Length; i++)
                b.Offers.Add(new CH5LevelInfoInt64 { Price = s.AskPrices[i], Volume = s.AskVolumes[i] });
            lock (sync)
            {
                simpleQuote = q;
                bidOffer = b;
            }
        }

        /// <summary>
        /// One unit per minute bar of the day: its close, the day's average price and volume so far.
        /// </summary>
        private CH5ISimpleTrend LoadTrend(int yyyymmdd)
        {
            DateTime day;
            if (Service == null || !DateTime.TryParseExact(yyyymmdd.ToString(CultureInfo.InvariantCulture), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out day))
                return null;
            IList<Bar> bars = Service.GetKLines(Init.Code, Market.Mic, KLinePeriod.Minute1, day, day.AddDays(1).AddTicks(-1), 0);
            if (bars == null)
                return null;
            var t = new CH5ISimpleTrend();
            double volume = 0, amount = 0;
            foreach (Bar bar in bars)
            {
                volume += bar.Volume;
                amount += bar.Turnover;
                t.Units.Add(new CH5TrendUnit
                {
                    Time = bar.Time.Hour * 100 + bar.Time.Minute,
                    Price = bar.Close,
                    Avg = volume > 0 ? amount / volume : bar.Close,
                    Volume = volume,
                    Amount = amount
                });
            }
            return t;
        }

        private static bool ToPeriod(int kType, out KLinePeriod period)
        {
            switch (kType)
            {
                case 1: period = KLinePeriod.Minute1; return true;
                case 2: period = KLinePeriod.Minute5; return true;
                case 3: period = KLinePeriod.Minute15; return true;
                case 4: period = KLinePeriod.Minute30; return true;
                case 5: period = KLinePeriod.Minute60; return true;
                case 7: period = KLinePeriod.Day; return true;
                case 8: period = KLinePeriod.Week; return true;
                case 9: period = KLinePeriod.Month; return true;
                default: period = KLinePeriod.Day; return false;
            }
        }

        /// <summary>
        /// Day and longer candles are timed yyyyMMdd; minute candles YYMMDDHHmm with YY counted from
        /// 1990.
        /// </summary>
        private static CH5KInfo ToCandle(Bar b, KLinePeriod period)
        {
            long time = period >= KLinePeriod.Day
                ? long.Parse(b.Time.ToString("yyyyMMdd", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture)
                : (b.Time.Year - 1990) * 100000000L + long.Parse(b.Time.ToString("MMddHHmm", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            return new CH5KInfo
            {
                Time = time,
                Open = b.Open,
                High = b.High,
                Low = b.Low,
                Close = b.Close,
                Avg = b.Volume > 0 ? b.Turnover / b.Volume : b.Close,
                Volume = b.Volume,
                Amount = b.Turnover
            };
        }

        /// <summary>
        /// A request made with a receive function is also answered through it, as the API answers
        /// asynchronously: recv hears the request's result id on a worker thread.
        /// </summary>
        private unsafe void Answer(H5_RECV_FUNCTIONDelegate recv, int resultId, int connectId)
        {
            if (recv == null)
                return;
            Task.Factory.StartNew(() =>
            {
                int[] ids = { resultId };
                fixed (int* p = ids)
                {
                    recv(0, this, 1, p, connectId);
                }
            });
        }
    }

    /// <summary>
    /// Current data of one security inside a CH5IRealTimeEX.
    /// </summary>
    public class CH5IStockRealTimeInfo
    {
        private readonly CH5IStockInfo info;
        private readonly CH5ISimpleQuote quote;
        private readonly CH5IBidOffer book;

        internal CH5IStockRealTimeInfo(CH5IStockInfo stockInfo)
        {
            info = stockInfo;
            quote = stockInfo.GetSimpleQuoteInfoCache();
            book = stockInfo.GetBidOfferCache();
        }

        public int GetMarketType() { return info.Init.Market; }
        public int GetCodeType() { return info.Init.CodeType; }
        public string GetCode() { return info.Init.Code; }
        public CH5ISimpleQuote GetSimpleQuoteInfo() { return quote; }
        public CH5IBidOffer GetBidOffer() { return book; }
        public StockSource GetGsdbjNapHqCache() { return null; }
        public CH5IVCMStockBreakerInfo GetBreakerVCM() { return null; }
        public CH5ICASStockBreakerInfo GetBreakerCAS() { return null; }
        public CH5IPOSStockBreakerInfo GetBreakerPOS() { return null; }
    }

    /// <summary>
    /// A batch of current data, filled by CH5Interface.GetRealTimeEx.
    /// </summary>
    public class CH5IRealTimeEX : IDisposable
    {
        internal readonly List<CH5IStockRealTimeInfo> Items = new List<CH5IStockRealTimeInfo>();

        public int GetCount() { return Items.Count; }

        public CH5IStockRealTimeInfo GetStockRealTimeInfo(int index)
        {
            return index >= 0 && index < Items.Count ? Items[index] : null;
        }

        public void Dispose()
        {
            Items.Clear();
        }
    }
}
