// Stand-in for the H5 quote server that the h5sdkCSharp and h5apiCharp libraries talk to: the market data file it
// serves (marketdata.csv beside the assembly, else the copy built into it) and the K-lines aggregated from it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace H5QuoteServer
{
    public class MarketData
    {
        /// <summary>Every row of the file as a snapshot, in time order per instrument.</summary>
        public readonly List<Snapshot> Rows = new List<Snapshot>();

        /// <summary>The file's last day: its first row per instrument is the current state, its later rows are pushed.</summary>
        public DateTime TradeDate { get; private set; }

        public static MarketData LoadDefault()
        {
            string file = Path.Combine(Path.GetDirectoryName(typeof(MarketData).Assembly.Location) ?? "", "marketdata.csv");
            if (File.Exists(file))
                return Load(file);
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("H5QuoteServer.marketdata.csv"))
            using (var reader = new StreamReader(stream))
                return Load(reader);
        }

        public static MarketData Load(string path)
        {
            using (var reader = new StreamReader(path))
                return Load(reader);
        }

        /// <summary>Columns: date,time,exchange,board,code,name,preclose,last,volume,turnover,bids,asks
        /// (bids/asks: price:volume levels split by ';'), then optionally underlying (code.exchange), call/put (C or P),
        /// strike, expiry (yyyyMMdd) and multiplier. Lines starting with # are comments.</summary>
        public static MarketData Load(TextReader reader)
        {
            var data = new MarketData();
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (line.Trim().Length == 0 || line.StartsWith("#"))
                    continue;
                string[] f = line.Split(',');
                var s = new Snapshot
                {
                    Time = DateTime.ParseExact(f[0] + f[1], "yyyyMMddHHmmss", CultureInfo.InvariantCulture),
                    Exchange = f[2],
                    Board = f[3],
                    Code = f[4],
                    Name = f[5],
                    PreClose = Num(f[6]),
                    Last = Num(f[7]),
                    Volume = long.Parse(f[8], CultureInfo.InvariantCulture),
                    Turnover = Num(f[9])
                };
                if (f.Length > 15)
                {
                    s.Underlying = f[12];
                    s.CallPut = f[13];
                    s.Strike = Num(f[14]);
                    s.Expiry = string.IsNullOrEmpty(f[15]) ? 0 : int.Parse(f[15], CultureInfo.InvariantCulture);
                    if (f.Length > 16 && f[16].Length > 0)
                        s.Multiplier = Num(f[16]);
                }
                ParseLevels(f.Length > 10 ? f[10] : "", out s.BidPrices, out s.BidVolumes);
                ParseLevels(f.Length > 11 ? f[11] : "", out s.AskPrices, out s.AskVolumes);
                data.Rows.Add(s);
            }
            data.Rows.Sort((a, b) => a.Time.CompareTo(b.Time));
            // Open, high and low of the day so far, row by row.
            foreach (var day in data.Rows.GroupBy(r => Key(r.Code, r.Exchange) + r.Time.Date.ToString("yyyyMMdd")))
            {
                double open = day.First().Last, high = open, low = open;
                foreach (var r in day)
                {
                    high = Math.Max(high, r.Last);
                    low = Math.Min(low, r.Last);
                    r.Open = open;
                    r.High = high;
                    r.Low = low;
                }
            }
            data.TradeDate = data.Rows.Count == 0 ? DateTime.Today : data.Rows.Max(r => r.Time).Date;
            return data;
        }

        public static string Key(string code, string exchange)
        {
            return (code ?? "") + "." + (exchange ?? "");
        }

        public IEnumerable<Snapshot> RowsOf(string code, string exchange)
        {
            return Rows.Where(r => r.Code == code && (string.IsNullOrEmpty(exchange) || r.Exchange == exchange));
        }

        public IList<Instrument> Instruments()
        {
            return Rows.GroupBy(r => Key(r.Code, r.Exchange)).Select(g =>
            {
                var s = g.Last();
                return new Instrument { Code = s.Code, Exchange = s.Exchange, Board = s.Board, Name = s.Name, PreClose = s.PreClose,
                    Underlying = s.Underlying, CallPut = s.CallPut, Strike = s.Strike, Expiry = s.Expiry, Multiplier = s.Multiplier };
            }).ToList();
        }

        /// <summary>Aggregates the instrument's rows into bars of the period; volume and turnover of a bar are what the
        /// day's running totals grew by within it.</summary>
        public IList<Bar> KLines(string code, string exchange, KLinePeriod period, DateTime? from, DateTime? to, int count)
        {
            var rows = RowsOf(code, exchange).ToList();
            if (rows.Count == 0)
                return null;
            var bars = new List<Bar>();
            Bar bar = null;
            DateTime bucket = DateTime.MinValue;
            Snapshot prev = null;
            foreach (var r in rows)
            {
                bool sameDay = prev != null && prev.Time.Date == r.Time.Date;
                long vol = r.Volume - (sameDay ? prev.Volume : 0);
                double turnover = r.Turnover - (sameDay ? prev.Turnover : 0);
                prev = r;
                DateTime b = Bucket(r.Time, period);
                if (bar == null || b != bucket)
                {
                    bucket = b;
                    bar = new Bar { Open = r.Last, High = r.Last, Low = r.Last };
                    bars.Add(bar);
                }
                bar.Time = period >= KLinePeriod.Day ? r.Time.Date : b;
                bar.High = Math.Max(bar.High, r.Last);
                bar.Low = Math.Min(bar.Low, r.Last);
                bar.Close = r.Last;
                bar.Volume += vol;
                bar.Turnover += turnover;
            }
            var result = bars.Where(x => (from == null || x.Time >= from) && (to == null || x.Time <= to)).ToList();
            if (count > 0 && result.Count > count)
                result = result.Skip(result.Count - count).ToList();
            return result;
        }

        private static DateTime Bucket(DateTime t, KLinePeriod period)
        {
            switch (period)
            {
                case KLinePeriod.Day:
                    return t.Date;
                case KLinePeriod.Week:
                    return t.Date.AddDays(-(((int)t.DayOfWeek + 6) % 7));
                case KLinePeriod.Month:
                    return new DateTime(t.Year, t.Month, 1);
                default:
                    int minutes = (int)period;
                    int ofDay = (int)t.TimeOfDay.TotalMinutes;
                    return t.Date.AddMinutes(ofDay - ofDay % minutes);
            }
        }

        private static double Num(string s)
        {
            return string.IsNullOrEmpty(s) ? 0 : double.Parse(s, CultureInfo.InvariantCulture);
        }

        private static void ParseLevels(string text, out double[] prices, out long[] volumes)
        {
            var levels = text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Split(':')).ToList();
            prices = levels.Select(l => Num(l[0])).ToArray();
            volumes = levels.Select(l => long.Parse(l[1], CultureInfo.InvariantCulture)).ToArray();
        }
    }
}
