// Stands in for the H5 quote API's .NET wrapper (h5apiCharp): the API's entry points. The markets and
// servers come from the configuration file given to InitApi; the data come from the H5QuoteServer stand-in
// at the addresses that file names.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Xml.Linq;
using H5QuoteServer;

namespace h5apiCharp
{
    public static class CH5Interface
    {
        /// <summary>Error codes of the API.</summary>
        public const int H5_OK = 0;
        public const int H5_ERR_INITIALIZED = -1;
        public const int H5_ERR_UNINITIALIZED = -2;
        public const int H5_ERR_PARAM = -3;
        public const int H5_ERR_UNAUTHORIZED = -5;
        public const int H5_ERR_NO_DATA = -6;

        /// <summary>Subscription actions.</summary>
        public const int SUB_CANCEL = 0;
        public const int SUB_ADD = 1;
        public const int SUB_OVER = 2;

        /// <summary>Network states reported by ConnectTest.</summary>
        public const int NET_UNREACHABLE = 0;
        public const int NET_NORMAL = 1;
        public const int NET_TIMEOUT = 2;

        private static readonly object sync = new object();
        private static H5Session session;

        internal static H5Session Session
        {
            get { lock (sync) return session; }
        }

        /// <summary>
        /// Checks the licence file. The stand-in holds no licence key, so every licence is refused:
        /// the callback hears "failed" and the call answers unauthorized.
        /// </summary>
        public static int AuthorizeApi(string licenseFile, H5_EXPIRE_EVENTDelegate onExpire)
        {
            string tip = string.IsNullOrEmpty(licenseFile) || !File.Exists(licenseFile)
                ? "licence file not found: " + licenseFile
                : "licence not accepted: " + licenseFile;
            if (onExpire != null)
                onExpire(0, 0, tip);
            return H5_ERR_UNAUTHORIZED;
        }

        /// <summary>
        /// Reads the configuration (root/serverConfig: marketTypes/supportMarket mic and hex
        /// marketType, globalConnect/host ip and port), connects each serverConfig to its first
        /// reachable host, loads each market's code table and reports every market's status through
        /// onMarket. Answers 0 once started, whatever each market's outcome.
        /// </summary>
        public static int InitApi(string cfgFile, H5_MARKET_EVENTDelegate onMarket, int timeOut)
        {
            if (string.IsNullOrEmpty(cfgFile) || !File.Exists(cfgFile))
                return H5_ERR_PARAM;
            H5Session s;
            lock (sync)
            {
                if (session != null)
                    return H5_ERR_INITIALIZED;
                s = H5Session.FromConfig(XElement.Load(cfgFile), timeOut);
                session = s;
            }
            s.Start(onMarket);
            return H5_OK;
        }

        public static int UnInitApi()
        {
            H5Session s;
            lock (sync)
            {
                s = session;
                session = null;
            }
            if (s == null)
                return H5_ERR_UNINITIALIZED;
            s.Close();
            return H5_OK;
        }

        /// <summary>
        /// The market's overview and code table as loaded at initialization; null with errno set
        /// when the market is not (yet) initialized.
        /// </summary>
        public static CH5IMarketOverview GetSupportMarketInfo(int marketType, int timeOut, ref int errno)
        {
            H5Session s = Session;
            if (s == null)
            {
                errno = H5_ERR_UNINITIALIZED;
                return null;
            }
            H5Market m = s.FindMarket(marketType);
            if (m == null || m.Overview == null)
            {
                errno = H5_ERR_NO_DATA;
                return null;
            }
            errno = H5_OK;
            return m.Overview;
        }

        /// <summary>The security's handle, null for a code its market does not list.</summary>
        public static CH5IStockInfo GetStockInfo(int marketType, string stockCode)
        {
            H5Session s = Session;
            return s == null ? null : s.GetStockInfo(marketType, stockCode);
        }

        /// <summary>
        /// Adds, replaces (SUB_OVER) or cancels the push of the securities' data to recv. Each push
        /// hands recv the security and the requested result ids. Answers the number of securities
        /// concerned.
        /// </summary>
        public static unsafe int SubStock(int subAttribute, int subAction, int regId, int marketType, string[] stockCodes, int results, int[] resultIds, H5_RECV_FUNCTIONDelegate recv, int connectId)
        {
            H5Session s = Session;
            if (s == null)
                return H5_ERR_UNINITIALIZED;
            if (recv == null || stockCodes == null)
                return H5_ERR_PARAM;
            int[] ids = (resultIds ?? new int[0]).Take(Math.Max(0, results)).ToArray();
            return s.Subscribe(subAction, regId, marketType, stockCodes, ids, recv, connectId);
        }

        public static CH5IRealTimeEX CreatRealTimeEX()
        {
            return new CH5IRealTimeEX();
        }

        /// <summary>
        /// Refills realTime with the current data of the securities; answers how many were found.
        /// </summary>
        public static int GetRealTimeEx(CH5IRealTimeEX realTime, int marketType, string[] stockCodes, int resultId)
        {
            H5Session s = Session;
            if (s == null)
                return H5_ERR_UNINITIALIZED;
            if (realTime == null || stockCodes == null)
                return H5_ERR_PARAM;
            realTime.Items.Clear();
            int found = 0;
            foreach (string code in stockCodes)
            {
                CH5IStockInfo info = s.GetStockInfo(marketType, code);
                if (info == null || !info.Refresh())
                    continue;
                realTime.Items.Add(new CH5IStockRealTimeInfo(info));
                found++;
            }
            return found;
        }

        public static int GetConnectInfoCount()
        {
            H5Session s = Session;
            return s == null ? 0 : s.Connections.Count;
        }

        public static CH5IConnectInfo GetConnectInfo(int index)
        {
            H5Session s = Session;
            return s == null || index < 0 || index >= s.Connections.Count ? null : s.Connections[index];
        }

        /// <summary>
        /// Opens a connection to the address and measures how long it took. The server reports no
        /// load, so load and total load are 0.
        /// </summary>
        public static CH5ConnectTestResult ConnectTest(string ip, ushort port, int timeOutSeconds)
        {
            var result = new CH5ConnectTestResult { Status = NET_UNREACHABLE, Delay = -1 };
            var watch = Stopwatch.StartNew();
            try
            {
                using (var client = new TcpClient())
                {
                    var pending = client.BeginConnect(ip, port, null, null);
                    if (!pending.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(Math.Max(1, timeOutSeconds))))
                    {
                        result.Status = NET_TIMEOUT;
                        return result;
                    }
                    client.EndConnect(pending);
                    result.Status = NET_NORMAL;
                    result.Delay = (int)watch.ElapsedMilliseconds;
                }
            }
            catch (Exception)
            {
                result.Status = NET_UNREACHABLE;
            }
            return result;
        }

        /// <summary>Adds a backup address to a connection; answers its address id.</summary>
        public static int AddConnAddress(int connectId, string ip, int port)
        {
            CH5IConnectInfo c = FindConnection(connectId);
            if (c == null)
                return H5_ERR_PARAM;
            c.Addresses.Add(new CH5tagSvrAddress { Ip = ip, Port = (ushort)port });
            return c.Addresses.Count - 1;
        }

        public static int ChangeConnAddress(int connectId, int addressId, string ip, int port)
        {
            CH5IConnectInfo c = FindConnection(connectId);
            if (c == null || addressId < 0 || addressId >= c.Addresses.Count)
                return H5_ERR_PARAM;
            c.Addresses[addressId] = new CH5tagSvrAddress { Ip = ip, Port = (ushort)port };
            return H5_OK;
        }

        /// <summary>Reconnects the connection to the address and reloads its markets.</summary>
        public static int SwitchConnAddress(int connectId, int addressId)
        {
            CH5IConnectInfo c = FindConnection(connectId);
            if (c == null || addressId < 0 || addressId >= c.Addresses.Count)
                return H5_ERR_PARAM;
            return c.Switch(addressId) ? H5_OK : H5_ERR_NO_DATA;
        }

        /// <summary>Level-2 credentials; the stand-in server serves level 1 only and keeps them unused.</summary>
        public static int SetLevel2UserInfo(string userName, string password)
        {
            return Session == null ? H5_ERR_UNINITIALIZED : H5_OK;
        }

        /// <summary>
        /// The code switch file maps old codes to new ones (lines "old,new"); GetStockInfo then
        /// answers for the new code when asked for an old one.
        /// </summary>
        public static int SetCodeSwitchInfo(string codeSwitchFilePath)
        {
            if (string.IsNullOrEmpty(codeSwitchFilePath) || !File.Exists(codeSwitchFilePath))
                return H5_ERR_PARAM;
            var map = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(codeSwitchFilePath))
            {
                string[] f = line.Split(',');
                if (f.Length >= 2 && f[0].Trim().Length > 0)
                    map[f[0].Trim()] = f[1].Trim();
            }
            H5Session.CodeSwitch = map;
            return H5_OK;
        }

        /// <summary>
        /// Market-wide data kinds (1 interbank, 2 bond quotes, 3 bond trades, 4 and 5 bond auction
        /// orders and trades, 6 remaining amount, 7 commodity orders, 8 post-close quotes): the
        /// stand-in server carries none of them, so nothing is subscribed.
        /// </summary>
        public static int SubMarketHq(int hqKind, int subAction, int marketType, string[] stockCodes)
        {
            if (Session == null)
                return H5_ERR_UNINITIALIZED;
            return H5_ERR_NO_DATA;
        }

        // Bond quote and trade lists: the stand-in server carries no bonds.
        public static H5BondGscjSnapshot UhqGetGSCJHQ(int marketType, string stockCode) { return null; }
        public static GsCjHqList UhqGetGsCjHqList(int marketType) { return null; }
        public static GsQdbjHqList UhqGetGsQdbjHqList(int marketType) { return null; }
        public static CUhqINewBondHqList UhqGetNewBondHqList(string prodCode, int marketType, string execType) { return null; }
        public static CUhqINewBondTransHqList UhqGetNewBondTransHqList(string prodCode, int marketType, string execType) { return null; }

        /// <summary>
        /// Interbank (CFETS) data: the stand-in server carries none, so no container is made.
        /// </summary>
        public static CUhqIYhjRealTimeEX UhqCreatYhjRealTimeEX()
        {
            return null;
        }

        public static int UhqGetYhjRealTimeEx(CUhqIYhjRealTimeEX realTime, int hqType, int themeType)
        {
            return H5_ERR_NO_DATA;
        }

        public static int UhqGetYhjRealTimeExByCode(CUhqIYhjRealTimeEX realTime, int hqType, int themeType, string prodCode)
        {
            return H5_ERR_NO_DATA;
        }

        public static CUhqIHQCBTSumscopeTwoWayQuote UhqGetYhjSumscopeHq(int hqType, string prodCode)
        {
            return null;
        }

        private static CH5IConnectInfo FindConnection(int connectId)
        {
            H5Session s = Session;
            return s == null ? null : s.Connections.FirstOrDefault(c => c.GetConnectID() == connectId);
        }
    }

    /// <summary>
    /// Result of testing one server address.
    /// </summary>
    public class CH5ConnectTestResult
    {
        internal int Status;
        internal int Delay;

        public int GetStatus() { return Status; }
        /// <summary>Milliseconds, -1 when unreachable.</summary>
        public int GetDelay() { return Delay; }
        public int GetLoad() { return 0; }
        public int GetTotalLoad() { return 0; }
    }
}
