// Stand-in servers: runs the T2 trade and command servers and the H5 quote server that the shipped
// settings place on this machine, until Enter is pressed.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Net.Sockets;
using alnonex.t2sdk.Server;
using H5QuoteServer;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;

namespace LocalServers
{
    /// <summary>
    /// 本机服务: the trade and command servers that Server.xml places on this machine (127.0.0.1)
    /// are run by the T2 server when nothing listens at their address yet, the quote server at
    /// QuotePort. The trade accounts are the appSettings key LocalServerAccounts ("account=password;..."), the cash
    /// each starts with StartBalance; orders fill at the quote server's last prices, and the quote server's instruments are
    /// the contracts the trade servers list, with its quotes.
    /// </summary>
    internal static class LocalServers
    {
        private static readonly List<T2Server> m_servers = new List<T2Server>();

        private static void Main()
        {
            var quotes = new QuoteServer();
            Start(ConfigManager.GetInstance().ServerXmlConfig, code => quotes.GetSnapshot(code, null)?.Last ?? double.NaN, quotes.Data, code => Quote(quotes.GetSnapshot(code, null)));
            quotes.Listen("127.0.0.1", int.Parse(ConfigurationManager.AppSettings["QuotePort"]));
            Console.WriteLine("Press Enter to stop.");
            Console.ReadLine();
            Stop();
        }

        public static void Start(ServerXmlConfig config, Func<string, double> lastPrice, MarketData data, Func<string, T2Quote> quote)
        {
            var contracts = data.Instruments().Select(i => new T2Contract { Code = i.Code, Name = i.Name, Exchange = i.Exchange, Board = i.Board,
                Underlying = i.Underlying, CallPut = i.CallPut, Strike = i.Strike, Expiry = i.Expiry, Multiplier = i.Multiplier }).ToList();
            // The server is given each password the way the login sends it.
            var accounts = (ConfigurationManager.AppSettings["LocalServerAccounts"] ?? "")
                .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(a => a.Split('='))
                .Where(a => a.Length == 2)
                .ToDictionary(a => a[0].Trim(), a => a[1].Trim().Encrypt());
            var ports = config.TradeServer.Concat(config.CmdServer)
                .Select(s => LocalPort(s))
                .Where(p => p > 0)
                .Distinct();
            foreach (int port in ports)
            {
                var server = new T2Server(accounts) { LastPrice = lastPrice, StartBalance = double.Parse(ConfigurationManager.AppSettings["StartBalance"], CultureInfo.InvariantCulture),
                    Contracts = contracts, ContractsDate = data.TradeDate, Quote = quote };
                try
                {
                    server.Start(port);
                    m_servers.Add(server);
                }
                catch (SocketException ex)
                {
                    // Something already listens there: that server is used.
                    Console.WriteLine("127.0.0.1:" + port + " " + ex.Message);
                }
            }
        }

        /// <summary>
        /// A quote server snapshot as the trade servers answer it; null for none.
        /// </summary>
        private static T2Quote Quote(Snapshot s)
        {
            return s == null ? null : new T2Quote { PreClose = s.PreClose, Open = s.Open, High = s.High, Low = s.Low, Last = s.Last,
                Bid = s.BidPrices.FirstOrDefault(), BidVolume = s.BidVolumes.FirstOrDefault(), Ask = s.AskPrices.FirstOrDefault(),
                AskVolume = s.AskVolumes.FirstOrDefault(), Volume = s.Volume, Turnover = s.Turnover };
        }

        /// <summary>
        /// The port of a server at 127.0.0.1 or localhost; 0 for any other address.
        /// </summary>
        private static int LocalPort(ServerConfig server)
        {
            string[] parts = (server.IP ?? "").Split(':');
            int port;
            if (parts.Length == 2 && (parts[0] == "127.0.0.1" || parts[0] == "localhost") && int.TryParse(parts[1], out port))
            {
                return port;
            }
            return 0;
        }

        public static void Stop()
        {
            foreach (T2Server server in m_servers)
            {
                server.Stop();
            }
            m_servers.Clear();
        }
    }
}
