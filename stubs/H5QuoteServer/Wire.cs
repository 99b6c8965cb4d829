// Stand-in for the H5 quote server that the h5sdkCSharp and h5apiCharp libraries talk to: how its records travel
// over TCP, one line per record, fields split by tabs.
using System;
using System.Globalization;
using System.Linq;

namespace H5QuoteServer
{
    internal static class Wire
    {
        private const string TimeFormat = "yyyyMMddHHmmss";

        public static string Encode(Instrument i)
        {
            var s = i as Snapshot;
            string head = string.Join("\t", i.Code, i.Exchange, i.Board, i.Name, Num(i.PreClose), i.Underlying, i.CallPut, Num(i.Strike),
                i.Expiry.ToString(CultureInfo.InvariantCulture));
            if (s == null)
                return head;
            return string.Join("\t", head, Time(s.Time), Num(s.Open), Num(s.High), Num(s.Low), Num(s.Last),
                s.Volume.ToString(CultureInfo.InvariantCulture), Num(s.Turnover),
                Levels(s.BidPrices, s.BidVolumes), Levels(s.AskPrices, s.AskVolumes));
        }

        public static string Encode(Bar b)
        {
            return string.Join("\t", Time(b.Time), Num(b.Open), Num(b.High), Num(b.Low), Num(b.Close),
                b.Volume.ToString(CultureInfo.InvariantCulture), Num(b.Turnover));
        }

        /// <summary>Fields from index start on.</summary>
        public static Instrument DecodeInstrument(string[] f, int start)
        {
            return Decode(new Instrument(), f, start);
        }

        private static T Decode<T>(T i, string[] f, int start) where T : Instrument
        {
            i.Code = f[start];
            i.Exchange = f[start + 1];
            i.Board = f[start + 2];
            i.Name = f[start + 3];
            i.PreClose = Num(f[start + 4]);
            i.Underlying = f[start + 5];
            i.CallPut = f[start + 6];
            i.Strike = Num(f[start + 7]);
            i.Expiry = int.Parse(f[start + 8], CultureInfo.InvariantCulture);
            return i;
        }

        public static Snapshot DecodeSnapshot(string[] f, int start)
        {
            var s = Decode(new Snapshot(), f, start);
            int at = start + 9;
            s.Time = Time(f[at]).Value;
            s.Open = Num(f[at + 1]);
            s.High = Num(f[at + 2]);
            s.Low = Num(f[at + 3]);
            s.Last = Num(f[at + 4]);
            s.Volume = long.Parse(f[at + 5], CultureInfo.InvariantCulture);
            s.Turnover = Num(f[at + 6]);
            Levels(f[at + 7], out s.BidPrices, out s.BidVolumes);
            Levels(f[at + 8], out s.AskPrices, out s.AskVolumes);
            return s;
        }

        public static Bar DecodeBar(string[] f, int start)
        {
            return new Bar
            {
                Time = Time(f[start]).Value, Open = Num(f[start + 1]), High = Num(f[start + 2]), Low = Num(f[start + 3]),
                Close = Num(f[start + 4]), Volume = long.Parse(f[start + 5], CultureInfo.InvariantCulture), Turnover = Num(f[start + 6])
            };
        }

        public static string Time(DateTime? t)
        {
            return t == null ? "-" : t.Value.ToString(TimeFormat, CultureInfo.InvariantCulture);
        }

        public static DateTime? Time(string s)
        {
            return s == "-" ? (DateTime?)null : DateTime.ParseExact(s, TimeFormat, CultureInfo.InvariantCulture);
        }

        private static string Num(double d)
        {
            return d.ToString("R", CultureInfo.InvariantCulture);
        }

        private static double Num(string s)
        {
            return double.Parse(s, CultureInfo.InvariantCulture);
        }

        private static string Levels(double[] prices, long[] volumes)
        {
            return string.Join(";", prices.Select((p, i) => Num(p) + ":" + volumes[i].ToString(CultureInfo.InvariantCulture)));
        }

        private static void Levels(string text, out double[] prices, out long[] volumes)
        {
            var levels = text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Split(':')).ToList();
            prices = levels.Select(l => Num(l[0])).ToArray();
            volumes = levels.Select(l => long.Parse(l[1], CultureInfo.InvariantCulture)).ToArray();
        }
    }
}
