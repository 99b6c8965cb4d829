// Stand-in for the H5 quote server that the h5sdkCSharp and h5apiCharp libraries talk to. It answers from its
// market data file: the code table, each instrument's current snapshot (the first row of the file's last day,
// then whatever was pushed since), K-lines aggregated from the rows, a day's rows as its ticks, and subscriptions that
// each push the last day's later rows.
// Listen() serves the same over TCP on an address the caller takes from its settings (QuoteClient connects).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace H5QuoteServer
{
    public class QuoteServer : IQuoteService
    {
        private class Subscription
        {
            public volatile bool Cancelled;
        }

        private readonly Dictionary<string, Snapshot> current = new Dictionary<string, Snapshot>();
        /// <summary>Each instrument's first row of the trade date: where every subscription starts playing the day.</summary>
        private readonly Dictionary<string, Snapshot> start = new Dictionary<string, Snapshot>();
        private readonly Dictionary<int, Subscription> subscriptions = new Dictionary<int, Subscription>();
        private readonly object sync = new object();
        private int lastSubscriptionId;
        private TcpListener listener;

        public MarketData Data { get; private set; }

        /// <summary>Milliseconds between two pushed snapshots.</summary>
        public int PushInterval { get; set; }

        /// <summary>Port listened on after Listen, 0 before.</summary>
        public int Port { get; private set; }

        public QuoteServer() : this(MarketData.LoadDefault())
        {
        }

        public QuoteServer(MarketData data)
        {
            Data = data;
            PushInterval = 50;
            foreach (var g in data.Rows.GroupBy(r => MarketData.Key(r.Code, r.Exchange)))
                current[g.Key] = start[g.Key] = g.FirstOrDefault(r => r.Time.Date == data.TradeDate) ?? g.Last();
        }

        public IList<Instrument> GetCodeTable(string market)
        {
            return Data.Instruments().Where(i => string.IsNullOrEmpty(market) || i.TypeCode == market || i.Exchange == market).ToList();
        }

        public Snapshot GetSnapshot(string code, string exchange)
        {
            lock (sync)
            {
                var s = Find(current, code, exchange);
                return s == null ? null : s.Copy();
            }
        }

        public IList<Bar> GetKLines(string code, string exchange, KLinePeriod period, DateTime? from, DateTime? to, int count)
        {
            return Data.KLines(code, exchange, period, from, to, count);
        }

        public IList<Snapshot> GetTicks(string code, string exchange, DateTime date)
        {
            var rows = Data.RowsOf(code, exchange).ToList();
            return rows.Count == 0 ? null : rows.Where(r => r.Time.Date == date.Date).Select(r => r.Copy()).ToList();
        }

        public int Subscribe(IEnumerable<KeyValuePair<string, string>> codeAndExchange, Action<Snapshot> onPush)
        {
            var sub = new Subscription();
            List<Snapshot> later;
            int id;
            lock (sync)
            {
                id = ++lastSubscriptionId;
                subscriptions[id] = sub;
                var from = codeAndExchange.Select(k => Find(start, k.Key, k.Value)).Where(s => s != null).Distinct().ToList();
                later = Data.Rows.Where(r => r.Time.Date == Data.TradeDate
                    && from.Any(s => s.Code == r.Code && s.Exchange == r.Exchange && r.Time > s.Time)).ToList();
            }
            var thread = new Thread(() =>
            {
                foreach (var row in later)
                {
                    Thread.Sleep(PushInterval);
                    if (sub.Cancelled)
                        return;
                    lock (sync)
                    {
                        string key = MarketData.Key(row.Code, row.Exchange);
                        if (current[key].Time < row.Time)
                            current[key] = row;
                    }
                    try
                    {
                        onPush(row.Copy());
                    }
                    catch (Exception)
                    {
                        // A failing receiver does not stop the feed of the others.
                    }
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return id;
        }

        public void Unsubscribe(int subscriptionId)
        {
            lock (sync)
            {
                Subscription sub;
                if (subscriptions.TryGetValue(subscriptionId, out sub))
                {
                    sub.Cancelled = true;
                    subscriptions.Remove(subscriptionId);
                }
            }
        }

        private Snapshot Find(Dictionary<string, Snapshot> rows, string code, string exchange)
        {
            Snapshot s;
            if (!string.IsNullOrEmpty(exchange))
                return rows.TryGetValue(MarketData.Key(code, exchange), out s) ? s : null;
            return rows.Values.FirstOrDefault(x => x.Code == code);
        }

        /// <summary>Serves this server over TCP; port 0 takes a free port (see Port).</summary>
        public void Listen(string host, int port)
        {
            listener = new TcpListener(IPAddress.Parse(host), port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var thread = new Thread(AcceptLoop);
            thread.IsBackground = true;
            thread.Start();
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    var thread = new Thread(() => Serve(client));
                    thread.IsBackground = true;
                    thread.Start();
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        private void Serve(TcpClient client)
        {
            var subs = new Dictionary<string, int>();
            var writeLock = new object();
            try
            {
                using (client)
                using (var stream = client.GetStream())
                {
                    var reader = new StreamReader(stream, new UTF8Encoding(false));
                    var writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
                    Action<string> send = line => { lock (writeLock) writer.WriteLine(line); };
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        string[] f = line.Split('\t');
                        string id = f[0];
                        try
                        {
                            Answer(f, id, send, subs);
                        }
                        catch (Exception e)
                        {
                            send(id + "\tERR\t" + e.Message.Replace('\t', ' ').Replace('\n', ' '));
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The client went away.
            }
            foreach (int sub in subs.Values)
                Unsubscribe(sub);
        }

        private void Answer(string[] f, string id, Action<string> send, Dictionary<string, int> subs)
        {
            switch (f[1])
            {
                case "CODES":
                    foreach (var i in GetCodeTable(f[2]))
                        send(id + "\tROW\t" + Wire.Encode(i));
                    send(id + "\tEND");
                    break;
                case "SNAP":
                    var s = GetSnapshot(f[2], f[3]);
                    send(s == null ? id + "\tNULL" : id + "\tROW\t" + Wire.Encode(s));
                    if (s != null)
                        send(id + "\tEND");
                    break;
                case "KLINE":
                    var bars = GetKLines(f[2], f[3], (KLinePeriod)int.Parse(f[4]), Wire.Time(f[5]), Wire.Time(f[6]), int.Parse(f[7]));
                    if (bars == null)
                    {
                        send(id + "\tNULL");
                        break;
                    }
                    foreach (var b in bars)
                        send(id + "\tROW\t" + Wire.Encode(b));
                    send(id + "\tEND");
                    break;
                case "TICKS":
                    var ticks = GetTicks(f[2], f[3], Wire.Time(f[4]).Value);
                    if (ticks == null)
                    {
                        send(id + "\tNULL");
                        break;
                    }
                    foreach (var t in ticks)
                        send(id + "\tROW\t" + Wire.Encode(t));
                    send(id + "\tEND");
                    break;
                case "SUB":
                    string local = f[2];
                    var keys = new List<KeyValuePair<string, string>>();
                    for (int i = 3; i + 1 < f.Length; i += 2)
                        keys.Add(new KeyValuePair<string, string>(f[i], f[i + 1]));
                    lock (subs)
                        subs[local] = Subscribe(keys, snap => send("P\t" + local + "\t" + Wire.Encode(snap)));
                    send(id + "\tEND");
                    break;
                case "UNSUB":
                    int sub;
                    lock (subs)
                        if (subs.TryGetValue(f[2], out sub))
                        {
                            Unsubscribe(sub);
                            subs.Remove(f[2]);
                        }
                    send(id + "\tEND");
                    break;
                default:
                    send(id + "\tERR\tunknown request " + f[1]);
                    break;
            }
        }

        public void Dispose()
        {
            if (listener != null)
                listener.Stop();
            lock (sync)
            {
                foreach (var sub in subscriptions.Values)
                    sub.Cancelled = true;
                subscriptions.Clear();
            }
        }
    }
}
