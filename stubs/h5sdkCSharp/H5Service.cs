// Stand-in for the H5 SDK's .NET wrapper (h5sdkCSharp): the H5 functions that the quote server stand-in serves,
// turned from request messages into H5QuoteServer calls and back into answer messages (tags as the H5 protocol
// numbers them; prices are integers scaled by PriceScale): code tables, snapshots, subscriptions, K-lines, sorting,
// intraday trends, ticks, and the underlyings, options and T-quotes of the file's options. Other functions are answered
// "not supported".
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
            HeadErrorNo = 19, HeadErrorInfo = 20, UnderlyingTypeTag = 20116, UnderlyingGroup = 20117, UnderlyingCode = 20101,
            UnderlyingTypeCode = 22033, OptionTypeCode = 22032, OptionBookGroup = 22031, StrikeGroup = 22040, ExerciseDate = 20102,
            ExercisePrice = 20103, CallPutTag = 20107, EndTradeDate = 20109, ExpireDate = 20110, IsExrights = 21006,
            RemainDays = 22036, CallCode = 22034, PutCode = 22035, SortProdGroup = 20070, SortTypeGroup = 20071,
            SortField = 20066, SortOrder = 102, StartPos = 50002, Scope = 504, TotalCount = 501, TrendGroup = 20043,
            TrendEndDate = 20042, DayTag = 230, HqPrice = 44, WavgPx = 50, Position = 95, TickGroup = 106, TickTime = 20014,
            TickNo = 107, TickCount = 8503, TickDirection = 109;

        /// <summary>Strikes travel in ten-thousandths.</summary>
        private const int StrikeScale = 10000;

        /// <summary>The fields a sort may name, as H5 names them and as the quote boards name their columns.</summary>
        private static readonly Dictionary<string, Func<Snapshot, IComparable>> SortKeys = new Dictionary<string, Func<Snapshot, IComparable>>
        {
            { "prod_code", s => s.Code }, { "ProdCode", s => s.Code }, { "prod_name", s => s.Name }, { "Name", s => s.Name },
            { "last_px", s => s.Last }, { "LastPrice", s => s.Last }, { "preclose_px", s => s.PreClose }, { "PreClose", s => s.PreClose },
            { "open_px", s => s.Open }, { "OpenPrice", s => s.Open }, { "high_px", s => s.High }, { "HighPrice", s => s.High },
            { "low_px", s => s.Low }, { "LowPrice", s => s.Low }, { "px_change", s => s.Last - s.PreClose }, { "Change", s => s.Last - s.PreClose },
            { "px_change_rate", ChangeRate }, { "ChangePct", ChangeRate }, { "business_amount", s => s.Volume },
            { "TotalAmount", s => s.Volume }, { "business_balance", s => s.Turnover }, { "TotalBalance", s => s.Turnover }
        };

        private static readonly Dictionary<int, string> Functions = new Dictionary<int, string>
        {
            { 1003, "heartbeat" }, { 2002, "market_types" }, { 2003, "market_reference" }, { 3001, "snapshot" },
            { 4001, "subscribe" }, { 6002, "candle_by_offset" }, { 6003, "candle_by_range" }, { 7001, "maintain_return" },
            { 2004, "underlying_code" }, { 2015, "underlying_query" }, { 2016, "options_quote" }, { 2026, "underlying_code_by_market" },
            { 5001, "sort" }, { 6001, "trend" }, { 6005, "tick_direction" }, { 6016, "realtime_trend" }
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
                case 2004:
                    UnderlyingCodes(request, answer);
                    return 0;
                case 2015:
                    UnderlyingInfo(request, answer);
                    return 0;
                case 2016:
                    OptionsQuote(request, answer);
                    return 0;
                case 2026:
                    UnderlyingCodesByMarket(request, answer);
                    return 0;
                case 5001:
                    Sort(request, answer);
                    return 0;
                case 6001:
                case 6016:
                    return Trend(request, answer);
                case 6005:
                    return Ticks(request, answer);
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
                    b.GetItem(PrecisionTag).SetInt32(Precision(table.Where(i => i.Exchange == exchange && i.Board == board)));
                    b.GetItem(InitDate).SetInt32(date);
                    AddSections(b);
                }
            }
        }

        /// <summary>The decimals a board's prices need: PricePrecision, or 3 when a previous close has a third one.</summary>
        private static uint Precision(IEnumerable<Instrument> board)
        {
            return board.Any(i => Scaled(i.PreClose) % 10 != 0) ? 3u : (uint)PricePrecision;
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

        private static IComparable ChangeRate(Snapshot s)
        {
            return s.PreClose == 0 ? 0 : (s.Last - s.PreClose) / s.PreClose;
        }

        private static string Key(Instrument i)
        {
            return MarketData.Key(i.Code, i.Exchange);
        }

        /// <summary>The UnderlyingType number of an instrument: 4 an option, 1 a B share, 0 any other (A).</summary>
        private static uint Kind(Instrument i)
        {
            return i.CallPut != "" ? 4u : i.Board.StartsWith("ESB", StringComparison.Ordinal) ? 1u : 0u;
        }

        private static void Related(CH5IGroup group, Instrument i)
        {
            var r = group.AddRecord();
            r.GetItem(UnderlyingTypeTag).SetInt32(Kind(i));
            r.GetItem(UnderlyingCode).SetString(i.Code);
            r.GetItem(TypeCode).SetString(i.TypeCode);
            r.GetItem(ProdName).SetString(i.Name);
            if (i.CallPut == "") return;
            r.GetItem(CallPutTag).SetString(i.CallPut);
            SetLong(r, ExercisePrice, (long)Math.Round(i.Strike * StrikeScale));
            foreach (int tag in new[] { ExerciseDate, EndTradeDate, ExpireDate })
                r.GetItem(tag).SetInt32((uint)i.Expiry);
        }

        /// <summary>2004: for each requested product, the instruments that derive from it (its options, its B share) and
        /// the one it derives from; unknown products are left out.</summary>
        private void UnderlyingCodes(CH5IHsCommMessage request, CH5IHsCommMessage answer)
        {
            var table = quotes.GetCodeTable("");
            var group = answer.SetGroup(ProdGroup);
            foreach (var q in Records(request.Body, ProdGroup))
            {
                var p = table.FirstOrDefault(i => i.Code == q.GetItem(ProdCode).GetString() && i.Exchange == ExchangeOf(q.GetItem(TypeCode).GetString()));
                if (p == null) continue;
                var r = group.AddRecord();
                r.GetItem(ProdCode).SetString(p.Code);
                r.GetItem(TypeCode).SetString(p.TypeCode);
                var related = r.SetGroup(UnderlyingGroup);
                foreach (var i in table.Where(i => i.Underlying == Key(p) || Key(i) == p.Underlying))
                    Related(related, i);
            }
        }

        /// <summary>2026: the instruments of an exchange (mic) of one UnderlyingType that derive from another, each with
        /// that one; an empty group when there are none.</summary>
        private void UnderlyingCodesByMarket(CH5IHsCommMessage request, CH5IHsCommMessage answer)
        {
            var table = quotes.GetCodeTable("");
            string mic = request.Body.GetItem(Mic).GetString();
            uint type = request.Body.GetItem(UnderlyingTypeTag).GetInt32();
            var group = answer.SetGroup(ProdGroup);
            foreach (var i in table.Where(i => i.Exchange == mic && i.Underlying != "" && Kind(i) == type))
            {
                var r = group.AddRecord();
                r.GetItem(TypeCode).SetString(i.TypeCode);
                r.GetItem(ProdCode).SetString(i.Code);
                var u = table.FirstOrDefault(x => Key(x) == i.Underlying);
                var ur = r.SetGroup(UnderlyingGroup).AddRecord();
                ur.GetItem(UnderlyingCode).SetString(u == null ? i.Underlying.Split('.')[0] : u.Code);
                ur.GetItem(TypeCode).SetString(u == null ? "" : u.TypeCode);
                ur.GetItem(ProdName).SetString(u == null ? "" : u.Name);
            }
        }

        private static IEnumerable<IGrouping<string, Instrument>> ByUnderlying(IEnumerable<Instrument> options)
        {
            return options.Where(i => i.CallPut != "").GroupBy(i => i.Underlying);
        }

        private void OptionBooks(CH5IRecord r, IEnumerable<Instrument> options, string callPut)
        {
            var books = r.SetGroup(OptionBookGroup);
            foreach (var book in options.GroupBy(o => new { o.Expiry, o.TypeCode }))
            {
                var b = books.AddRecord();
                b.GetItem(ExerciseDate).SetInt32((uint)book.Key.Expiry);
                b.GetItem(IsExrights).SetInt32(0);
                b.GetItem(OptionTypeCode).SetString(book.Key.TypeCode);
                if (callPut == null)
                {
                    DateTime? expiry = DateOf((uint)book.Key.Expiry), today = DateOf(TradeDate());
                    b.GetItem(RemainDays).SetInt32(expiry == null || today == null ? 0u : (uint)(expiry.Value - today.Value).Days);
                    continue;
                }
                b.GetItem(CallPutTag).SetString(callPut);
                var strikes = b.SetGroup(StrikeGroup);
                foreach (var strike in book.GroupBy(o => o.Strike).OrderBy(g => g.Key))
                {
                    var s = strikes.AddRecord();
                    SetLong(s, ExercisePrice, (long)Math.Round(strike.Key * StrikeScale));
                    s.GetItem(CallCode).SetString(strike.Where(o => o.CallPut == "C").Select(o => o.Code).FirstOrDefault() ?? "");
                    s.GetItem(PutCode).SetString(strike.Where(o => o.CallPut == "P").Select(o => o.Code).FirstOrDefault() ?? "");
                }
            }
        }

        /// <summary>2015: per requested exchange (or hq_type_code) of options, the underlyings with their expiries.</summary>
        private void UnderlyingInfo(CH5IHsCommMessage request, CH5IHsCommMessage answer)
        {
            var table = quotes.GetCodeTable("");
            var group = answer.SetGroup(MicGroup);
            foreach (string mic in Records(request.Body, MicGroup).Select(q => q.GetItem(Mic).GetString()).Distinct())
            {
                var r = group.AddRecord();
                r.GetItem(Mic).SetString(mic);
                var underlyings = r.SetGroup(ProdGroup);
                foreach (var options in ByUnderlying(table.Where(i => i.Exchange == mic || i.TypeCode == mic)))
                {
                    var u = table.FirstOrDefault(x => Key(x) == options.Key);
                    var ur = underlyings.AddRecord();
                    ur.GetItem(UnderlyingCode).SetString(u == null ? options.Key.Split('.')[0] : u.Code);
                    ur.GetItem(UnderlyingTypeCode).SetString(u == null ? "" : u.TypeCode);
                    OptionBooks(ur, options, null);
                }
            }
        }

        /// <summary>2016: per requested underlying, its options by expiry and strike (call and put code), narrowed by the
        /// option hq_type_code, expiry and call/put when given.</summary>
        private void OptionsQuote(CH5IHsCommMessage request, CH5IHsCommMessage answer)
        {
            var table = quotes.GetCodeTable("");
            var group = answer.SetGroup(ProdGroup);
            foreach (var q in Records(request.Body, ProdGroup))
            {
                string code = q.GetItem(UnderlyingCode).GetString(), typeCode = q.GetItem(UnderlyingTypeCode).GetString();
                string optionType = q.GetItem(OptionTypeCode).GetString(), callPut = q.GetItem(CallPutTag).GetString();
                uint expiry = q.GetItem(ExerciseDate).GetInt32();
                var options = table.Where(i => i.CallPut != "" && i.Underlying == MarketData.Key(code, ExchangeOf(typeCode))
                    && (optionType == "" || i.TypeCode == optionType) && (expiry == 0 || i.Expiry == expiry) && (callPut == "" || i.CallPut == callPut));
                var r = group.AddRecord();
                r.GetItem(UnderlyingCode).SetString(code);
                r.GetItem(UnderlyingTypeCode).SetString(typeCode);
                OptionBooks(r, options, callPut);
            }
        }

        /// <summary>5001: the current snapshots of the requested products and of every product of the requested
        /// hq_type_codes, ordered by the sort field (sort_type 0 ascending, 1 descending; an unknown field keeps code
        /// order), the page from start_pos of data_count; scope 1 answers only the total count.</summary>
        private void Sort(CH5IHsCommMessage request, CH5IHsCommMessage answer)
        {
            var body = request.Body;
            var codes = Records(body, SortProdGroup).Select(q => new KeyValuePair<string, string>(q.GetItem(ProdCode).GetString(), ExchangeOf(q.GetItem(TypeCode).GetString())))
                .Concat(Records(body, SortTypeGroup).SelectMany(q => quotes.GetCodeTable(q.GetItem(TypeCode).GetString()))
                    .Select(i => new KeyValuePair<string, string>(i.Code, i.Exchange)));
            var snapshots = codes.Distinct().Select(c => quotes.GetSnapshot(c.Key, c.Value)).Where(s => s != null).OrderBy(s => s.Code).ToList();
            Func<Snapshot, IComparable> key;
            if (SortKeys.TryGetValue(body.GetItem(SortField).GetString(), out key))
                snapshots = (body.GetItem(SortOrder).GetInt8() == 1 ? snapshots.OrderByDescending(key) : snapshots.OrderBy(key)).ToList();
            answer.GetItem(TotalCount).SetInt32((uint)snapshots.Count);
            if (body.GetItem(Scope).GetInt8() == 1) return;
            int count = (int)body.GetItem(DataCount).GetInt32();
            var group = answer.SetGroup(SortProdGroup);
            foreach (var s in snapshots.Skip((int)body.GetItem(StartPos).GetInt32()).Take(count > 0 ? count : snapshots.Count))
                Snapshot(group.AddRecord(), s);
        }

        /// <summary>The instrument's ticks of a day: the given date, else the trading day that many days before the latest;
        /// null for an unknown code.</summary>
        private IList<Snapshot> DayTicks(string code, string typeCode, uint date, int daysBack)
        {
            string exchange = ExchangeOf(typeCode);
            DateTime? day = DateOf(date);
            if (day == null)
            {
                var days = quotes.GetKLines(code, exchange, KLinePeriod.Day, null, null, 0);
                if (days == null) return null;
                if (days.Count <= daysBack) return new List<Snapshot>();
                day = days[days.Count - 1 - daysBack].Time;
            }
            return quotes.GetTicks(code, exchange, day.Value);
        }

        private static int NoSuchProduct(CH5IHsCommMessage answer)
        {
            answer.GetItem(HeadErrorNo).SetInt32(NotFound);
            answer.GetItem(HeadErrorInfo).SetString("no such product");
            return 0;
        }

        /// <summary>6001 (day from start_pos, days back from data_count) and 6016 (day from date, days back from the end
        /// date): one point a minute of the trading sessions up to the day's last tick, with the price, the average price
        /// and the day's volume and turnover so far.</summary>
        private int Trend(CH5IHsCommMessage request, CH5IHsCommMessage answer)
        {
            var body = request.Body;
            bool realTime = request.Function == 6016;
            var ticks = DayTicks(body.GetItem(ProdCode).GetString(), body.GetItem(TypeCode).GetString(),
                body.GetItem(realTime ? Date : StartPos).GetInt32(), (int)body.GetItem(realTime ? TrendEndDate : DataCount).GetInt32());
            if (ticks == null) return NoSuchProduct(answer);
            var group = answer.SetGroup(TrendGroup);
            if (ticks.Count == 0) return 0;
            SetLong(answer.Body, PreClose, Scaled(ticks[0].PreClose));
            DateTime day = ticks[0].Time.Date, end = ticks[ticks.Count - 1].Time;
            var minutes = Enumerable.Range(570, 121).Concat(Enumerable.Range(781, 120)).Select(m => day.AddMinutes(m)).Where(m => m <= end);
            foreach (var m in minutes)
            {
                var t = ticks.LastOrDefault(x => x.Time < m.AddMinutes(1));
                if (t == null) continue;
                var r = group.AddRecord();
                r.GetItem(Date).SetInt32(Day(m));
                r.GetItem(DayTag).SetInt32(Day(m));
                r.GetItem(MinTime).SetInt32((uint)(m.Hour * 100 + m.Minute));
                SetLong(r, HqPrice, Scaled(t.Last));
                SetLong(r, WavgPx, t.Volume == 0 ? Scaled(t.Last) : Scaled(t.Turnover / t.Volume));
                SetLong(r, Volume, t.Volume);
                SetLong(r, Balance, (long)Math.Round(t.Turnover));
                SetLong(r, Position, 0);
            }
            return 0;
        }

        /// <summary>6005: the latest day's ticks, newest first: toward older ones from start_pos ticks before the last for
        /// search_direct 1, toward newer ones from the start_pos-th for 2; data_count of them, all for 0. Each carries its
        /// volume and turnover, and its direction by the price move (1 up, 0 down, 2 unchanged).</summary>
        private int Ticks(CH5IHsCommMessage request, CH5IHsCommMessage answer)
        {
            var body = request.Body;
            var ticks = DayTicks(body.GetItem(ProdCode).GetString(), body.GetItem(TypeCode).GetString(), 0, 0);
            if (ticks == null) return NoSuchProduct(answer);
            int start = (int)body.GetItem(StartPos).GetInt32(), count = (int)body.GetItem(DataCount).GetInt32();
            if (count <= 0) count = ticks.Count;
            var page = body.GetItem(Direction).GetInt32() == 2
                ? Enumerable.Range(start, Math.Max(0, Math.Min(count, ticks.Count - start)))
                : Enumerable.Range(0, Math.Max(0, ticks.Count - start)).Reverse().Take(count).Reverse();
            var group = answer.SetGroup(TickGroup);
            foreach (int i in page.Reverse())
            {
                Snapshot t = ticks[i], prev = i > 0 ? ticks[i - 1] : null;
                var r = group.AddRecord();
                r.GetItem(Date).SetInt32(Day(t.Time));
                r.GetItem(TickTime).SetInt32(uint.Parse(t.Time.ToString("HHmmss", CultureInfo.InvariantCulture) + "000", CultureInfo.InvariantCulture));
                r.GetItem(TickNo).SetInt32((uint)(i + 1));
                SetLong(r, HqPrice, Scaled(t.Last));
                SetLong(r, Volume, t.Volume - (prev == null ? 0 : prev.Volume));
                SetLong(r, Balance, (long)Math.Round(t.Turnover - (prev == null ? 0 : prev.Turnover)));
                r.GetItem(TickCount).SetInt32(1);
                r.GetItem(TickDirection).SetInt32(prev == null || t.Last == prev.Last ? 2u : t.Last > prev.Last ? 1u : 0u);
                SetLong(r, Position, 0);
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
