// Stand-in for the H5 quote server that the h5sdkCSharp and h5apiCharp libraries talk to: the client side of
// its TCP service, for SDK stand-ins that reach the server at an address from their settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace H5QuoteServer
{
    public class QuoteClient : IQuoteService
    {
        private class Pending
        {
            public readonly List<string[]> Rows = new List<string[]>();
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            public bool IsNull;
            public string Error;
        }

        private readonly TcpClient tcp;
        private readonly StreamWriter writer;
        private readonly Dictionary<int, Pending> pending = new Dictionary<int, Pending>();
        private readonly Dictionary<string, Action<Snapshot>> pushTargets = new Dictionary<string, Action<Snapshot>>();
        private int lastId;
        private volatile bool closed;

        /// <summary>Milliseconds a request waits for its answer.</summary>
        public int Timeout { get; set; }

        /// <summary>Raised once when the connection ends.</summary>
        public event Action Closed;

        public QuoteClient(string host, int port)
        {
            Timeout = 10000;
            tcp = new TcpClient();
            tcp.Connect(host, port);
            var stream = tcp.GetStream();
            writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
            var reader = new StreamReader(stream, new UTF8Encoding(false));
            var thread = new Thread(() => ReadLoop(reader));
            thread.IsBackground = true;
            thread.Start();
        }

        public bool Connected { get { return !closed; } }

        public IList<Instrument> GetCodeTable(string market)
        {
            return Call("CODES", market ?? "").Rows.Select(f => Wire.DecodeInstrument(f, 2)).ToList();
        }

        public Snapshot GetSnapshot(string code, string exchange)
        {
            var p = Call("SNAP", code, exchange ?? "");
            return p.IsNull ? null : Wire.DecodeSnapshot(p.Rows[0], 2);
        }

        public IList<Bar> GetKLines(string code, string exchange, KLinePeriod period, DateTime? from, DateTime? to, int count)
        {
            var p = Call("KLINE", code, exchange ?? "", ((int)period).ToString(), Wire.Time(from), Wire.Time(to), count.ToString());
            return p.IsNull ? null : p.Rows.Select(f => Wire.DecodeBar(f, 2)).ToList();
        }

        public IList<Snapshot> GetTicks(string code, string exchange, DateTime date)
        {
            var p = Call("TICKS", code, exchange ?? "", Wire.Time(date));
            return p.IsNull ? null : p.Rows.Select(f => Wire.DecodeSnapshot(f, 2)).ToList();
        }

        public int Subscribe(IEnumerable<KeyValuePair<string, string>> codeAndExchange, Action<Snapshot> onPush)
        {
            int local = Interlocked.Increment(ref lastId);
            lock (pushTargets)
                pushTargets[local.ToString()] = onPush;
            var args = new List<string> { local.ToString() };
            foreach (var k in codeAndExchange)
            {
                args.Add(k.Key);
                args.Add(k.Value ?? "");
            }
            Call("SUB", args.ToArray());
            return local;
        }

        public void Unsubscribe(int subscriptionId)
        {
            lock (pushTargets)
                pushTargets.Remove(subscriptionId.ToString());
            Call("UNSUB", subscriptionId.ToString());
        }

        private Pending Call(string command, params string[] args)
        {
            if (closed)
                throw new IOException("quote server connection closed");
            int id = Interlocked.Increment(ref lastId);
            var p = new Pending();
            lock (pending)
                pending[id] = p;
            lock (writer)
                writer.WriteLine(id + "\t" + command + (args.Length > 0 ? "\t" + string.Join("\t", args) : ""));
            bool answered = p.Done.WaitOne(Timeout);
            lock (pending)
                pending.Remove(id);
            if (!answered)
                throw new TimeoutException("quote server did not answer " + command);
            if (p.Error != null)
                throw new IOException(p.Error);
            return p;
        }

        private void ReadLoop(StreamReader reader)
        {
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] f = line.Split('\t');
                    if (f[0] == "P")
                    {
                        Action<Snapshot> target;
                        lock (pushTargets)
                            pushTargets.TryGetValue(f[1], out target);
                        if (target != null)
                            target(Wire.DecodeSnapshot(f, 2));
                        continue;
                    }
                    Pending p;
                    lock (pending)
                        pending.TryGetValue(int.Parse(f[0]), out p);
                    if (p == null)
                        continue;
                    switch (f[1])
                    {
                        case "ROW":
                            p.Rows.Add(f);
                            break;
                        case "NULL":
                            p.IsNull = true;
                            p.Done.Set();
                            break;
                        case "ERR":
                            p.Error = f.Length > 2 ? f[2] : "error";
                            p.Done.Set();
                            break;
                        default:
                            p.Done.Set();
                            break;
                    }
                }
            }
            catch (Exception)
            {
                // The connection broke.
            }
            closed = true;
            lock (pending)
                foreach (var p in pending.Values)
                {
                    p.Error = "quote server connection closed";
                    p.Done.Set();
                }
            var handler = Closed;
            if (handler != null)
                handler();
        }

        public void Dispose()
        {
            closed = true;
            tcp.Close();
        }
    }
}
