// Stand-in for the H5 SDK's .NET wrapper (h5sdkCSharp): the H5 functions that the quote server stand-in serves,
// turned from request messages into H5QuoteServer calls and back into answer messages (tags as the H5 protocol
// numbers them; prices are integers scaled by PriceScale). Other functions are answered "not supported".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using H5QuoteServer;

namespace h5sdkCSharp
{
    internal class H5Service
    {
        public const int PriceScale = 1000;
        public const int PricePrecision = 2;
        public const int NotSupported = -4;
        public const int BadRequest = -5;
        /// <summary>Business error of an answer: none of the requested products exists.</summary>
        public const int NotFound = 2;

        private const int ProdGroup = 20030, ProdCode = 48, TypeCode = 167, ProdName = 55, Mic = 20018, MicName = 20019,
            MarketDate = 230, InitDate = 75, TimeZone = 20020, DstFlag = 20021, TimeZoneCode = 128, DelayMins = 20337,
            Crc = 20015, MicGroup = 30065, BoardGroup = 20022, BoardName = 20023, ScaleTag = 20024, PrecisionTag = 71,
            SectionGroup = 20025, OpenTime = 20026, CloseTime = 20027, OpenMin = 74, CloseMin = 76, MicAbbr = 103,
            SharesPerHand = 72, PreClose = 140, UpPrice = 20028, DownPrice = 20029, LastPx = 31, OpenPx = 10018,
            HighPx = 332, LowPx = 333, ClosePx = 10204, Volume = 387, Balance = 8504, TimeStamp = 10178,
            TradeStatus = 10135, PxChange = 20037, PxChangeRate = 20038, BidGroup = 10068, OfferGroup = 10069,
            EntrustPx = 20067, TotalEntrust = 39, SubType = 13, ErrorNo = 20016, Date = 20041, MinTime = 10014,
            Period = 20044, Direction = 20046, DataCount = 20047, StartDate = 20048, EndDate = 20049, CandleGroup = 20050,
            HeadErrorNo = 19, HeadErrorInfo = 20;

        private static readonly Dictionary<int, string> Functions = new Dictionary<int, string>
        {
            { 1003, "heartbeat" }, { 2002, "market_types" }, { 2003, "market_reference" }, { 3001, "snapshot" },
            { 4001, "subscribe" }, { 6002, "candle_by_offset" }, { 6003, "candle_by_range" }, { 7001, "maintain_return" }
        };

        private static readonly Dictionary<int, string> Fields = new Dictionary<int, string>
        {
            { ProdCode, "prod_code" }, { TypeCode, "hq_type_code" }, { ProdName, "prod_name" }, { LastPx, "last_px" },
            { PreClose, "preclose_px" }, { OpenPx, "open_px" }, { HighPx, "high_px" }, { LowPx, "low_px" },
            { ClosePx, "close_px" }, { Volume, "business_amount" }, { Balance, "business_balance" },
            { ProdGroup, "prod_grp" }, { CandleGroup, "candle_grp" }, { Period, "candle_period" }, { Date, "date" },
            { MinTime, "min_time" }, { DataCount, "data_count" }, { Direction, "search_direct" }, { SubType, "sub_type" }
        };

        private readonly IQuoteService quotes;
        private readonly Action<CH5IHsCommMessage> push;
        private readonly Dictionary<string, int> subscriptions = new Dictionary<string, int>();

        public H5Service(IQuoteService quotes, Action<CH5IHsCommMessage> push)
        {
            this.quotes = quotes;
            this.push = push;
        }

        public static string FunctionName(int function)
        {
            string name;
            return Functions.TryGetValue(function, out name) ? name : "";
        }

        public static string FieldName(int tag)
        {
            string name;
            return Fields.TryGetValue(tag, out name) ? name : "";
        }

        public static int FieldId(string name)
        {
            return Fields.Where(f => f.Value == name).Select(f => f.Key).FirstOrDefault();
        }

        /// <summary>1 integer, 3 string, 4 group, 0 unknown.</summary>
        public static int FieldType(int tag)
        {
            if (tag == ProdGroup || tag == CandleGroup) return 4;
            if (tag == ProdCode || tag == TypeCode || tag == ProdName) return 3;
            return Fields.ContainsKey(tag) ? 1 : 0;
        }

        /// <summary>The answer to a request, with 0 or the error number of a failed request.</summary>
        public KeyValuePair<int, CH5IHsCommMessage> Answer(CH5IHsCommMessage request)
        {
            var answer = new CH5IHsCommMessage(request.BizID, request.Function, (int)CH5PacketType.Answer);
            answer.Head = request.Head.Copy();
            int error;
            try
            {
                error = Fill(request, answer);
            }
            catch (Exception e)
            {
                answer.LastError = e.Message;
                error = BadRequest;
            }
            if (error != 0)
            {
                answer.GetItem(HeadErrorNo).SetInt32(unchecked((uint)error));
                answer.GetItem(HeadErrorInfo).SetString(CPH5Interface.H5GetErrorStringByErrorNo(error));
            }
            return new KeyValuePair<int, CH5IHsCommMessage>(error, answer);
        }

        private int Fill(CH5IHsCommMessage request, CH5IHsCommMessage answer)
        {
            switch (request.Function)
            {
                case 1003:
                case 7001:
                    answer.Body = request.Body.Copy();
                    return 0;
                case 2002:
                    MarketTypes(request, answer);
                    return 0;
                case 2003:
                    return MarketReference(request, answer);
                case 3001:
                    return Snapshots(request, answer);
                case 4001:
                    Subscribe(request, answer);
                    return 0;
                case 6002:
                case 6003:
                    return Candles(request, answer);
                default:
                    return NotSupported;
            }
        }

        private static IEnumerable<CH5IRecord> Records(CH5IRecord record, int groupTag)
        {
            var g = record.GetGroup(groupTag);
            return g == null ? Enumerable.Empty<CH5IRecord>() : g.Records;
        }

        private static long Scaled(double price)
        {
            return (long)Math.Round(price * PriceScale, MidpointRounding.AwayFromZero);
        }

        private static void SetLong(CH5IRecord r, int tag, long value)
        {
            r.GetItem(tag).SetInt64(unchecked((ulong)value));
        }

        private static uint Day(DateTime t)
        {
            return uint.Parse(t.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
        }

        private uint TradeDate()
        {
            var s = quotes.GetCodeTable("").Select(i => quotes.GetSnapshot(i.Code, i.Exchange)).FirstOrDefault(x => x != null);
            return s == null ? Day(DateTime.Today) : Day(s.Time);
        }

        private static string ExchangeOf(string typeCode)
        {
            return string.IsNullOrEmpty(typeCode) ? "" : typeCode.Split('.')[0];
        }

        private static void AddSections(CH5IRecord r)
        {
            var sections = r.SetGroup(SectionGroup);
            foreach (var s in new[] { new[] { 930, 1130 }, new[] { 1300, 1500 } })
            {
                var rec = sections.AddRecord();
                rec.GetItem(OpenTime).SetInt32((uint)s[0]);
                rec.GetItem(CloseTime).SetInt32((uint)s[1]);
                rec.GetItem(OpenMin).SetInt32((uint)(s[0] / 100 * 60 + s[0] % 100));
                rec.GetItem(CloseMin).SetInt32((uint)(s[1] / 100 * 60 + s[1] % 100));
            }
        }

        private static void ExchangeHeader(CH5IRecord r, string exchange, uint date)
        {
            r.GetItem(Mic).SetString(exchange);
            r.GetItem(MicName).SetString(exchange);
            r.GetItem(MarketDate).SetInt32(date);
            r.GetItem(InitDate).SetInt32(date);
            r.GetItem(TimeZone).SetInt32(8);
            r.GetItem(DstFlag).SetInt8(0);
            r.GetItem(TimeZoneCode).SetString("Asia/Shanghai");
            r.GetItem(DelayMins).SetInt32(0);
        }

        /// <summary>2002: each requested exchange (all when none is named) with its boards.</summary>
        private void MarketTypes(CH5IHsCommMessage request, CH5IHsCommMessage answer)
        {
            var table = quotes.GetCodeTable("");
            var asked = Records(request.Body, MicGroup).Select(r => r.GetItem(Mic).GetString()).Where(s => s != "").ToList();
            var exchanges = table.Select(i => i.Exchange).Distinct().Where(e => asked.Count == 0 || asked.Contains(e)).ToList();
            uint date = TradeDate();
            var group = answer.SetGroup(MicGroup);
            foreach (string exchange in exchanges)
            {
                var r = group.AddRecord();
                ExchangeHeader(r, exchange, date);
                var boards = table.Where(i => i.Exchange == exchange).Select(i => i.Board).Distinct().ToList();
                SetLong(r, Crc, string.Join(",", table.Where(i => i.Exchange == exchange).Select(i => i.Code)).GetHashCode() & 0x7FFFFFFF);
                var boardGroup = r.SetGroup(BoardGroup);
                foreach (string board in boards)
                {
                    var b = boardGroup.AddRecord();
                    b.GetItem(TypeCode).SetString(board);
                    b.GetItem(BoardName).SetString(board);
                    b.GetItem(ScaleTag).SetInt32(PriceScale);
                    b.GetItem(PrecisionTag).SetInt32(PricePrecision);
                    b.GetItem(InitDate).SetInt32(date);
                    AddSections(b);
                }
            }
        }

        /// <summary>2003: the code table of one board (hq_type_code "XSHG.ESA.M") or of one exchange.</summary>
        private int MarketReference(CH5IHsCommMessage request, CH5IHsCommMessage answer)
        {
            string market = request.Body.GetItem(TypeCode).GetString();
            if (market == "") return BadRequest;
            var table = quotes.GetCodeTable(market);
            string exchange = ExchangeOf(market);
            var body = answer.Body;
            ExchangeHeader(body, exchange, TradeDate());
            body.GetItem(MicAbbr).SetString(market.Contains(".") ? market.Substring(exchange.Length + 1) : "");
            var group = body.SetGroup(ProdGroup);
            foreach (var i in table)
            {
                var r = group.AddRecord();
                r.GetItem(ProdCode).SetString(i.Code);
                r.GetItem(ProdName).SetString(i.Name);
                r.GetItem(TypeCode).SetString(i.Board);
                r.GetItem(SharesPerHand).SetInt32(100);
                SetLong(r, PreClose, Scaled(i.PreClose));
                Limits(r, i);
            }
            return 0;
        }

        /// <summary>Price limits of ±10% for shares; none for other boards.</summary>
        private static void Limits(CH5IRecord r, Instrument i)
        {
            bool limited = i.Board.StartsWith("ES", StringComparison.Ordinal);
            SetLong(r, UpPrice, limited ? Scaled(Math.Round(i.PreClose * 1.1, PricePrecision, MidpointRounding.AwayFromZero)) : 0);
            SetLong(r, DownPrice, limited ? Scaled(Math.Round(i.PreClose * 0.9, PricePrecision, MidpointRounding.AwayFromZero)) : 0);
        }

        /// <summary>The snapshot fields of one instrument.</summary>
        internal static void Snapshot(CH5IRecord r, Snapshot s)
        {
            r.GetItem(ProdCode).SetString(s.Code);
            r.GetItem(TypeCode).SetString(s.TypeCode);
            r.GetItem(ProdName).SetString(s.Name);
            r.GetItem(Mic).SetString(s.Exchange);
            r.GetItem(SharesPerHand).SetInt32(100);
            r.GetItem(MarketDate).SetInt32(Day(s.Time));
            SetLong(r, TimeStamp, long.Parse(s.Time.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + "000", CultureInfo.InvariantCulture));
            r.GetItem(TradeStatus).SetString(s.Time.TimeOfDay >= new TimeSpan(15, 0, 0) ? "ENDTR" : "TRADE");
            SetLong(r, LastPx, Scaled(s.Last));
            SetLong(r, PreClose, Scaled(s.PreClose));
            SetLong(r, OpenPx, Scaled(s.Open));
            SetLong(r, HighPx, Scaled(s.High));
            SetLong(r, LowPx, Scaled(s.Low));
            SetLong(r, ClosePx, s.Time.TimeOfDay >= new TimeSpan(15, 0, 0) ? Scaled(s.Last) : 0);
            SetLong(r, Volume, s.Volume);
            SetLong(r, Balance, (long)Math.Round(s.Turnover));
            SetLong(r, PxChange, Scaled(s.Last) - Scaled(s.PreClose));
            r.GetItem(PxChangeRate).SetInt32(unchecked((uint)(int)Math.Round(s.PreClose == 0 ? 0 : (s.Last - s.PreClose) / s.PreClose * 10000)));
            Limits(r, s);
            Levels(r.SetGroup(BidGroup), s.BidPrices, s.BidVolumes);
            Levels(r.SetGroup(OfferGroup), s.AskPrices, s.AskVolumes);
        }

        private static void Levels(CH5IGroup group, double[] prices, long[] volumes)
        {
            for (int i = 0; i < prices.Length; i++)
            {
                var l = group.AddRecord();
                SetLong(l, EntrustPx, Scaled(prices[i]));
                SetLong(l, TotalEntrust, volumes[i]);
            }
        }

        /// <summary>3001: the current snapshot of each requested instrument; unknown codes are left out, and when none is
        /// known the answer carries no product group but error_no NotFound.</summary>
        private int Snapshots(CH5IHsCommMessage request, CH5IHsCommMessage answer)
        {
            var found = Records(request.Body, ProdGroup)
                .Select(q => quotes.GetSnapshot(q.GetItem(ProdCode).GetString(), ExchangeOf(q.GetItem(TypeCode).GetString())))
                .Where(s => s != null).ToList();
            if (found.Count == 0)
            {
                answer.GetItem(HeadErrorNo).SetInt32(NotFound);
                answer.GetItem(HeadErrorInfo).SetString("no such product");
                return 0;
            }
            var group = answer.SetGroup(ProdGroup);
            foreach (var s in found)
                Snapshot(group.AddRecord(), s);
            return 0;
        }

        /// <summary>4001: sub_type 1 adds, 2 cancels, 0 replaces the subscribed instruments; each gets error_no 0 or,
        /// when unknown, 1. Updates come as 3001 pushes.</summary>
        private void Subscribe(CH5IHsCommMessage request, CH5IHsCommMessage answer)
        {
            uint type = request.Body.GetItem(SubType).GetInt32();
            answer.GetItem(SubType).SetInt32(0);
            var group = answer.SetGroup(ProdGroup);
            lock (subscriptions)
            {
                if (type == 0)
                {
                    foreach (int id in subscriptions.Values) quotes.Unsubscribe(id);
                    subscriptions.Clear();
                }
                foreach (var q in Records(request.Body, ProdGroup))
                {
                    string code = q.GetItem(ProdCode).GetString(), typeCode = q.GetItem(TypeCode).GetString();
                    string key = code + "." + typeCode;
                    var r = group.AddRecord();
                    r.GetItem(ProdCode).SetString(code);
                    r.GetItem(TypeCode).SetString(typeCode);
                    int id;
                    if (type == 2)
                    {
                        if (subscriptions.TryGetValue(key, out id)) quotes.Unsubscribe(id);
                        subscriptions.Remove(key);
                        r.GetItem(ErrorNo).SetInt32(0);
                        continue;
                    }
                    string exchange = ExchangeOf(typeCode);
                    bool known = quotes.GetSnapshot(code, exchange) != null;
                    r.GetItem(ErrorNo).SetInt32(known ? 0u : 1u);
                    if (!known || subscriptions.ContainsKey(key)) continue;
                    subscriptions[key] = quotes.Subscribe(new[] { new KeyValuePair<string, string>(code, exchange) }, s =>
                    {
                        var msg = new CH5IHsCommMessage(request.BizID, 3001, (int)CH5PacketType.Push);
                        Snapshot(msg.SetGroup(ProdGroup).AddRecord(), s);
                        push(msg);
                    });
                }
            }
        }

        private static KLinePeriod? PeriodOf(uint h5Period)
        {
            switch (h5Period)
            {
                case 1: return KLinePeriod.Minute1;
                case 2: return KLinePeriod.Minute5;
                case 3: return KLinePeriod.Minute15;
                case 4: return KLinePeriod.Minute30;
                case 5: return KLinePeriod.Minute60;
                case 6: return KLinePeriod.Day;
                case 7: return KLinePeriod.Week;
                case 8: return KLinePeriod.Month;
                default: return null;
            }
        }

        /// <summary>6002: data_count bars from the bar at date/min_time (0: the latest), toward older bars for
        /// search_direct 1, newer for 2. 6003: the bars from start_date to end_date.</summary>
        private int Candles(CH5IHsCommMessage request, CH5IHsCommMessage answer)
        {
            var body = request.Body;
            string code = body.GetItem(ProdCode).GetString(), typeCode = body.GetItem(TypeCode).GetString();
            var period = PeriodOf(body.GetItem(Period).GetInt32());
            if (period == null) return BadRequest;
            answer.GetItem(ProdCode).SetString(code);
            answer.GetItem(TypeCode).SetString(typeCode);
            answer.GetItem(Period).SetInt32(body.GetItem(Period).GetInt32());
            var group = answer.SetGroup(CandleGroup);
            IList<Bar> bars;
            if (request.Function == 6003)
            {
                DateTime? from = DateOf(body.GetItem(StartDate).GetInt32()), to = DateOf(body.GetItem(EndDate).GetInt32());
                bars = quotes.GetKLines(code, ExchangeOf(typeCode), period.Value, from, to == null ? (DateTime?)null : to.Value.AddDays(1).AddTicks(-1), 0);
            }
            else
            {
                bars = quotes.GetKLines(code, ExchangeOf(typeCode), period.Value, null, null, 0);
                if (bars != null)
                    bars = ByOffset(bars, body.GetItem(Date).GetInt32(), body.IsExistPure(MinTime) ? (int)body.GetItem(MinTime).GetInt32() : -1,
                        body.GetItem(Direction).GetInt32() == 2, (int)body.GetItem(DataCount).GetInt32());
            }
            if (bars == null) return 0;
            bool intraday = period.Value < KLinePeriod.Day;
            foreach (var b in bars)
            {
                var r = group.AddRecord();
                r.GetItem(Date).SetInt32(Day(b.Time));
                r.GetItem(MinTime).SetInt32(intraday ? (uint)(b.Time.Hour * 100 + b.Time.Minute) : 0u);
                SetLong(r, OpenPx, Scaled(b.Open));
                SetLong(r, HighPx, Scaled(b.High));
                SetLong(r, LowPx, Scaled(b.Low));
                SetLong(r, ClosePx, Scaled(b.Close));
                SetLong(r, Volume, b.Volume);
                SetLong(r, Balance, (long)Math.Round(b.Turnover));
            }
            return 0;
        }

        private static DateTime? DateOf(uint yyyymmdd)
        {
            DateTime d;
            return DateTime.TryParseExact(yyyymmdd.ToString(CultureInfo.InvariantCulture), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d : (DateTime?)null;
        }

        private static IList<Bar> ByOffset(IList<Bar> bars, uint date, int minTime, bool newer, int count)
        {
            if (count <= 0 || bars.Count == 0) return new List<Bar>();
            int anchor = bars.Count - 1;
            DateTime? at = DateOf(date);
            if (at != null)
            {
                DateTime point = minTime >= 0 ? at.Value.AddHours(minTime / 100).AddMinutes(minTime % 100) : at.Value.AddDays(1).AddTicks(-1);
                anchor = bars.Count(b => b.Time <= point) - 1;
                if (anchor < 0) return newer ? bars.Take(count).ToList() : new List<Bar>();
            }
            return newer ? bars.Skip(anchor).Take(count).ToList() : bars.Skip(Math.Max(0, anchor + 1 - count)).Take(Math.Min(count, anchor + 1)).ToList();
        }
    }
}
