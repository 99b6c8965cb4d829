// Stands in for the H5 quote API's .NET wrapper (h5apiCharp): one initialized API, its connections to the
// H5QuoteServer stand-in and the markets each connection serves.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using H5QuoteServer;

namespace h5apiCharp
{
    /// <summary>
    /// A market served by one connection. A market type carries its market in the high byte; the
    /// low byte names a board (code type), so 0x101 is board 1 of market 0x100.
    /// </summary>
    internal class H5Market
    {
        public int Type;
        public string Mic;
        public CH5IConnectInfo Connection;
        public int Status;
        public CH5IMarketOverview Overview;

        /// <summary>
        /// Board code types of the protocol: the index board is the market itself, shares are 1;
        /// any other board is 0x0F.
        /// </summary>
        public int CodeTypeOf(string board)
        {
            switch (board)
            {
                case "MRI":
                    return Type;
                case "ESA.M":
                    return Type | 0x01;
                default:
                    return Type | 0x0F;
            }
        }
    }

    /// <summary>
    /// One server connection of the configuration, with its main and backup addresses.
    /// </summary>
    public class CH5IConnectInfo
    {
        internal int Id;
        internal readonly List<CH5tagSvrAddress> Addresses = new List<CH5tagSvrAddress>();
        internal readonly List<H5Market> Markets = new List<H5Market>();
        internal int CurrentAddress = -1;
        internal IQuoteService Service;
        internal int TimeOut;
        internal H5_MARKET_EVENTDelegate OnMarket;

        public int GetConnectID() { return Id; }
        public int GetCurrentAddressID() { return CurrentAddress; }
        public int GetAddressCount() { return Addresses.Count; }
        public int GetMarketCount() { return Markets.Count; }
        public int GetMarket(int index) { return index >= 0 && index < Markets.Count ? Markets[index].Type : -1; }
        public CH5tagSvrAddress GetConnAddress(int addressId) { return addressId >= 0 && addressId < Addresses.Count ? Addresses[addressId] : null; }

        /// <summary>
        /// Tries the addresses from the given one on, in order, and loads every market's code
        /// table over the first that answers. Each market's status goes to OnMarket.
        /// </summary>
        internal bool Connect(int firstAddress)
        {
            foreach (H5Market m in Markets)
                Report(m, 1);
            for (int i = 0; i < Addresses.Count; i++)
            {
                int a = (firstAddress + i) % Addresses.Count;
                try
                {
                    var client = new QuoteClient(Addresses[a].Ip, Addresses[a].Port) { Timeout = TimeOut };
                    Service = client;
                    CurrentAddress = a;
                    break;
                }
                catch (Exception)
                {
                    // Next address.
                }
            }
            if (Service == null)
            {
                foreach (H5Market m in Markets)
                    Report(m, -1);
                return false;
            }
            foreach (H5Market m in Markets)
            {
                Report(m, 2);
                Report(m, 4);
                try
                {
                    m.Overview = LoadOverview(m);
                    Report(m, 6);
                }
                catch (Exception)
                {
                    Report(m, -1);
                }
            }
            return true;
        }

        internal bool Switch(int addressId)
        {
            Close();
            return Connect(addressId);
        }

        internal void Close()
        {
            if (Service != null)
                Service.Dispose();
            Service = null;
        }

        private CH5IMarketOverview LoadOverview(H5Market m)
        {
            IList<Instrument> table = Service.GetCodeTable(m.Mic);
            var overview = new CH5IMarketOverview { MarketType = m.Type, Status = 6 };
            overview.Servers.Add(Addresses[CurrentAddress]);
            DateTime tradeDate = DateTime.MinValue;
            foreach (Instrument i in table)
            {
                overview.Codes.Add(new CH5IStockInitInfo
                {
                    Market = m.Type,
                    CodeType = m.CodeTypeOf(i.Board),
                    Code = i.Code,
                    Name = i.Name,
                    PrevPrice = i.PreClose
                });
                Snapshot s = Service.GetSnapshot(i.Code, i.Exchange);
                if (s != null && s.Time > tradeDate)
                    tradeDate = s.Time;
            }
            if (tradeDate != DateTime.MinValue)
            {
                overview.TradeDate = int.Parse(tradeDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
                overview.MarketTime = tradeDate.Hour * 60 + tradeDate.Minute;
            }
            return overview;
        }

        private void Report(H5Market m, int status)
        {
            m.Status = status;
            if (OnMarket != null)
                OnMarket(m.Type, Id, status);
        }
    }

    /// <summary>
    /// The state of one InitApi: connections, markets, the handles of the securities asked for and
    /// the running subscriptions.
    /// </summary>
    internal class H5Session
    {
        private class Subscription
        {
            public int RegId;
            public H5_RECV_FUNCTIONDelegate Recv;
            public int ConnectId;
            public int[] ResultIds;
            public H5Market Market;
            public string Code;
            public int ServerId;
        }

        /// <summary>Old code to new code, from SetCodeSwitchInfo.</summary>
        internal static Dictionary<string, string> CodeSwitch = new Dictionary<string, string>();

        internal readonly List<CH5IConnectInfo> Connections = new List<CH5IConnectInfo>();
        private readonly Dictionary<string, CH5IStockInfo> handles = new Dictionary<string, CH5IStockInfo>();
        private readonly List<Subscription> subscriptions = new List<Subscription>();

        /// <summary>
        /// Pushes reach the receive functions in arrival order on the API's own callback thread, so
        /// a receive function may call the API (which waits for the server) while it handles one.
        /// </summary>
        private readonly BlockingCollection<Action> callbacks = new BlockingCollection<Action>();

        private H5Session()
        {
            var thread = new System.Threading.Thread(() =>
            {
                foreach (Action callback in callbacks.GetConsumingEnumerable())
                {
                    try
                    {
                        callback();
                    }
                    catch (Exception)
                    {
                        // A failing receive function does not stop the pushes of the others.
                    }
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        internal static H5Session FromConfig(XElement root, int timeOut)
        {
            var s = new H5Session();
            foreach (XElement server in root.Elements("serverConfig"))
            {
                var c = new CH5IConnectInfo { Id = s.Connections.Count, TimeOut = timeOut > 0 ? timeOut : 10000 };
                XElement connect = server.Element("globalConnect");
                if (connect != null)
                {
                    foreach (XElement host in connect.Elements("host"))
                    {
                        c.Addresses.Add(new CH5tagSvrAddress
                        {
                            Ip = (string)host.Attribute("ip"),
                            Port = ushort.Parse((string)host.Attribute("port"), CultureInfo.InvariantCulture)
                        });
                    }
                }
                XElement types = server.Element("marketTypes");
                if (types != null)
                {
                    foreach (XElement market in types.Elements("supportMarket"))
                    {
                        c.Markets.Add(new H5Market
                        {
                            Type = int.Parse((string)market.Attribute("marketType"), NumberStyles.HexNumber, CultureInfo.InvariantCulture),
                            Mic = (string)market.Attribute("mic"),
                            Connection = c
                        });
                    }
                }
                s.Connections.Add(c);
            }
            return s;
        }

        internal void Start(H5_MARKET_EVENTDelegate onMarket)
        {
            foreach (CH5IConnectInfo c in Connections)
            {
                c.OnMarket = onMarket;
                c.Connect(0);
            }
        }

        internal void Close()
        {
            lock (subscriptions)
            {
                foreach (Subscription sub in subscriptions)
                    Cancel(sub);
                subscriptions.Clear();
            }
            foreach (CH5IConnectInfo c in Connections)
                c.Close();
            callbacks.CompleteAdding();
        }

        /// <summary>
        /// The market of a market type: the market with that type, else the market of its high
        /// byte.
        /// </summary>
        internal H5Market FindMarket(int marketType)
        {
            var markets = Connections.SelectMany(c => c.Markets).ToList();
            return markets.FirstOrDefault(m => m.Type == marketType)
                ?? markets.FirstOrDefault(m => m.Type == (marketType & 0xFF00));
        }

        internal CH5IStockInfo GetStockInfo(int marketType, string code)
        {
            H5Market m = FindMarket(marketType);
            if (m == null || m.Overview == null || code == null)
                return null;
            string switched;
            if (CodeSwitch.TryGetValue(code, out switched))
                code = switched;
            CH5IStockInitInfo init = m.Overview.Codes.FirstOrDefault(x => string.Equals(x.Code, code, StringComparison.OrdinalIgnoreCase));
            if (init == null)
                return null;
            lock (handles)
            {
                string key = m.Type + "." + init.Code;
                CH5IStockInfo info;
                if (!handles.TryGetValue(key, out info))
                {
                    info = new CH5IStockInfo(m, init);
                    handles[key] = info;
                }
                return info;
            }
        }

        internal int Subscribe(int action, int regId, int marketType, string[] codes, int[] resultIds, H5_RECV_FUNCTIONDelegate recv, int connectId)
        {
            lock (subscriptions)
            {
                if (action == CH5Interface.SUB_CANCEL || action == CH5Interface.SUB_OVER)
                {
                    var gone = subscriptions.Where(x => x.Recv == recv && (action == CH5Interface.SUB_OVER || codes.Contains(x.Code, StringComparer.OrdinalIgnoreCase))).ToList();
                    foreach (Subscription sub in gone)
                    {
                        Cancel(sub);
                        subscriptions.Remove(sub);
                    }
                    if (action == CH5Interface.SUB_CANCEL)
                        return gone.Count;
                }
                int count = 0;
                foreach (string code in codes)
                {
                    CH5IStockInfo info = GetStockInfo(marketType, code);
                    if (info == null || info.Market.Connection.Service == null)
                        continue;
                    var sub = new Subscription { RegId = regId, Recv = recv, ConnectId = connectId, ResultIds = resultIds, Market = info.Market, Code = info.Code };
                    sub.ServerId = info.Market.Connection.Service.Subscribe(
                        new[] { new KeyValuePair<string, string>(info.Code, info.Market.Mic) },
                        snapshot => Enqueue(() => Push(sub, info, snapshot)));
                    subscriptions.Add(sub);
                    count++;
                }
                return count;
            }
        }

        private void Enqueue(Action callback)
        {
            try
            {
                callbacks.Add(callback);
            }
            catch (InvalidOperationException)
            {
                // The API was uninitialized meanwhile; the push is dropped.
            }
        }

        private static unsafe void Push(Subscription sub, CH5IStockInfo info, Snapshot snapshot)
        {
            info.Update(snapshot);
            int[] ids = sub.ResultIds.Length > 0 ? (int[])sub.ResultIds.Clone() : new[] { 0 };
            fixed (int* p = ids)
            {
                sub.Recv(sub.RegId, info, sub.ResultIds.Length, p, sub.ConnectId);
            }
        }

        private static void Cancel(Subscription sub)
        {
            IQuoteService service = sub.Market.Connection.Service;
            if (service != null)
            {
                try
                {
                    service.Unsubscribe(sub.ServerId);
                }
                catch (Exception)
                {
                    // The connection is already gone.
                }
            }
        }
    }
}
