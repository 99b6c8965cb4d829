// Stand-in for the H5 quote server that the h5sdkCSharp and h5apiCharp libraries talk to: the plain records it
// hands out and the service both SDK stand-ins call, in process (QuoteServer) or over 127.0.0.1 (QuoteClient).
using System;
using System.Collections.Generic;

namespace H5QuoteServer
{
    /// <summary>One entry of the code table.</summary>
    public class Instrument
    {
        public string Code;
        /// <summary>Exchange code (MIC), e.g. XSHG.</summary>
        public string Exchange;
        /// <summary>Board (type) code within the exchange, e.g. ESA.M.</summary>
        public string Board;
        public string Name;
        public double PreClose;
        /// <summary>Key (code.exchange) of the instrument this one derives from, e.g. an option's or a B share's; "" for none.</summary>
        public string Underlying = "";
        /// <summary>C or P for an option, "" otherwise.</summary>
        public string CallPut = "";
        public double Strike;
        /// <summary>Last trading day of an option, yyyyMMdd; 0 otherwise.</summary>
        public int Expiry;
        /// <summary>Units of the underlying one contract (one lot) stands for, e.g. 10000 for an option; 1 unless the file gives one.</summary>
        public double Multiplier = 1;

        /// <summary>Exchange and board, e.g. XSHG.ESA.M.</summary>
        public string TypeCode { get { return Exchange + "." + Board; } }
    }

    /// <summary>State of one instrument at one moment.</summary>
    public class Snapshot : Instrument
    {
        public DateTime Time;
        public double Open;
        public double High;
        public double Low;
        public double Last;
        /// <summary>Volume and turnover of the day so far.</summary>
        public long Volume;
        public double Turnover;
        public double[] BidPrices = new double[0];
        public long[] BidVolumes = new long[0];
        public double[] AskPrices = new double[0];
        public long[] AskVolumes = new long[0];

        public Snapshot Copy()
        {
            var s = (Snapshot)MemberwiseClone();
            s.BidPrices = (double[])BidPrices.Clone();
            s.BidVolumes = (long[])BidVolumes.Clone();
            s.AskPrices = (double[])AskPrices.Clone();
            s.AskVolumes = (long[])AskVolumes.Clone();
            return s;
        }
    }

    /// <summary>One K-line bar.</summary>
    public class Bar
    {
        /// <summary>Start of the bar for minute periods; last trading day in the bar for day, week and month.</summary>
        public DateTime Time;
        public double Open;
        public double High;
        public double Low;
        public double Close;
        public long Volume;
        public double Turnover;
    }

    public enum KLinePeriod
    {
        Minute1 = 1,
        Minute5 = 5,
        Minute15 = 15,
        Minute30 = 30,
        Minute60 = 60,
        Day = 1440,
        Week = 10080,
        Month = 43200
    }

    /// <summary>What a quote server answers.</summary>
    public interface IQuoteService : IDisposable
    {
        /// <summary>Instruments of one exchange ("XSHG"), one board ("XSHG.ESA.M"), or all for null or "".</summary>
        IList<Instrument> GetCodeTable(string market);

        /// <summary>Latest snapshot of the instrument, null for an unknown code.</summary>
        Snapshot GetSnapshot(string code, string exchange);

        /// <summary>Bars of the period between from and to (either may be null), the last count of them when count &gt; 0.
        /// Null for an unknown code.</summary>
        IList<Bar> GetKLines(string code, string exchange, KLinePeriod period, DateTime? from, DateTime? to, int count);

        /// <summary>The instrument's snapshots of one day, in time order (its ticks). Null for an unknown code.</summary>
        IList<Snapshot> GetTicks(string code, string exchange, DateTime date);

        /// <summary>Pushes the later snapshots of the instruments to onPush; returns the subscription id.
        /// Unknown codes are skipped.</summary>
        int Subscribe(IEnumerable<KeyValuePair<string, string>> codeAndExchange, Action<Snapshot> onPush);

        void Unsubscribe(int subscriptionId);
    }
}
