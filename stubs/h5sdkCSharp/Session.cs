// Stand-in for the H5 SDK's .NET wrapper (h5sdkCSharp): the SDK entry points, session options and the session,
// which connects to the quote server stand-in (H5QuoteServer) at the address in its options and hands each
// request to H5Service for the answer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using H5QuoteServer;

namespace h5sdkCSharp
{
    public static class CPH5Interface
    {
        private static readonly List<CH5Session> sessions = new List<CH5Session>();
        internal static string DataPath, LogPath, ParamPath;

        public static string H5GetSdkVersion()
        {
            return typeof(CPH5Interface).Assembly.GetName().Version.ToString();
        }

        public static CH5SessionOptions H5CreateSessionOptions() { return new CH5SessionOptions(); }

        public static CH5Session H5CreateSession(CH5SessionOptions options)
        {
            if (options == null) return null;
            var s = new CH5Session(options);
            lock (sessions) sessions.Add(s);
            return s;
        }

        public static CH5Velocimetry H5CreateVelocimetry() { return new CH5Velocimetry(); }

        public static int H5StartSetCallback() { return 0; }

        /// <summary>Connects every session that has its callback set and is not connected yet.</summary>
        public static int H5StartAllSessions()
        {
            List<CH5Session> all;
            lock (sessions) all = sessions.ToList();
            foreach (var s in all.Where(x => x.Callback != null && x.Service == null))
                s.AsyncConnect();
            return 0;
        }

        /// <summary>Ends every session without calling back: the SDK is stopping, so nothing reconnects.</summary>
        public static int H5StopAllSessions()
        {
            List<CH5Session> all;
            lock (sessions)
            {
                all = sessions.ToList();
                sessions.Clear();
            }
            foreach (var s in all)
                s.Close();
            return 0;
        }

        public static string H5GetErrorStringByErrorNo(int errorNo)
        {
            switch (errorNo)
            {
                case 0: return "success";
                case -1: return "not connected to the quote server";
                case -2: return "unknown event";
                case -3: return "request timed out";
                case -4: return "function not supported by the quote server";
                case -5: return "bad request";
                case 1005: return "connection timed out";
                case 1010: return "application key not accepted";
                default: return "error " + errorNo;
            }
        }

        public static void H5SetH5DataPath(string path) { DataPath = path; }
        public static void H5SetH5LogPath(string path) { LogPath = path; }
        public static void H5SetSdkParamPath(string path) { ParamPath = path; }
        public static void H5SetProxyOptions(int type, string ip, ushort port, string username, string password) { }
    }

    public class CH5SessionOptions : IDisposable
    {
        internal readonly List<KeyValuePair<string, ushort>> Servers = new List<KeyValuePair<string, ushort>>();
        private int heartbeat = 600, reconnInterval, reconnRetries;

        public int GetHeartbeatTimeout() { return heartbeat; }
        public void SetHeartbeatTimeout(int value) { heartbeat = value; }
        public int GetReconnintvl() { return reconnInterval; }
        public void SetReconnintvl(int value) { reconnInterval = value; }
        public int GetReconnretries() { return reconnRetries; }
        public void SetReconnretries(int value) { reconnRetries = value; }
        public int GetServerCount() { return Servers.Count; }

        private bool Ensure(int index)
        {
            if (index < 0) return false;
            while (Servers.Count <= index) Servers.Add(new KeyValuePair<string, ushort>("", 0));
            return true;
        }

        public int SetServerIp(string ip, int index)
        {
            if (!Ensure(index)) return -5;
            Servers[index] = new KeyValuePair<string, ushort>(ip ?? "", Servers[index].Value);
            return 0;
        }

        public int SetServerPort(ushort port, int index)
        {
            if (!Ensure(index)) return -5;
            Servers[index] = new KeyValuePair<string, ushort>(Servers[index].Key, port);
            return 0;
        }

        public string GetServerIp(int index) { return index >= 0 && index < Servers.Count ? Servers[index].Key : ""; }
        public ushort GetServerPort(int index) { return index >= 0 && index < Servers.Count ? Servers[index].Value : (ushort)0; }

        public void Dispose()
        {
        }
    }

    /// <summary>Events of a session; the SDK calls them from its own threads.</summary>
    public abstract class CH5ISdkCallbackInterface
    {
        public virtual void OnConnect(CH5Session session, string peerIp, int peerPort, string localIp, int localPort) { }
        public virtual void OnSdkLogin(CH5Session session) { }
        public virtual void OnReceived(CH5Session session, CH5IHsCommMessage response) { }
        public virtual void OnClose(CH5Session session, int reason) { }
        public virtual void OnError(CH5Session session, int errorNo) { }
        public virtual void OnCore(CH5Session session) { }
    }

    public class CH5LoginAnsInfo
    {
        internal string UserName = "", Token = "", AuthId = "", AuthString = "", Result = "", Error = "";

        public string GetUserName() { return UserName; }
        public string GetToken() { return Token; }
        public string GetAuthId() { return AuthId; }
        public string GetAuthString() { return AuthString; }
        public string GetResult() { return Result; }
        public string GetError() { return Error; }
    }

    public class CH5RegisterAnsInfo
    {
        internal string UserName = "", Password = "", Result = "", Error = "";

        public string GetUserName() { return UserName; }
        public string GetPassword() { return Password; }
        public string GetResult() { return Result; }
        public string GetError() { return Error; }
    }

    public class CH5IHsComMessageFactory
    {
        public CH5IHsCommMessage GetESBMsg() { return new CH5IHsCommMessage(); }
        public string GetFieldNameByID(int fieldID, int bizModulID) { return H5Service.FieldName(fieldID); }
        public int GetFieldIDByName(string fieldName, int bizModulID) { return H5Service.FieldId(fieldName); }
        public int GetFieldType(int bizModulID, int tagID) { return H5Service.FieldType(tagID); }
        public int GetElementType(int bizModulID, int tagID, int index) { return H5Service.FieldType(tagID); }
        public string GetFuncNameByID(int funcId, int packetType, int bizModulID) { return H5Service.FunctionName(funcId); }
        public string GetFuncNote(int funcId, int packetType, int bizModulID) { return H5Service.FunctionName(funcId); }
    }

    public class CH5Session : IDisposable
    {
        private readonly CH5SessionOptions options;
        private readonly object connectLock = new object();
        private QuoteClient client;
        private H5Service service;
        private int serverIndex;
        private string appKey;
        private bool loggedOn;

        internal CH5ISdkCallbackInterface Callback { get; private set; }

        internal CH5Session(CH5SessionOptions options)
        {
            this.options = options;
        }

        public int SetAppInfo(string appKey, string appSecret)
        {
            this.appKey = appKey;
            return 0;
        }

        public int SetCallback(CH5ISdkCallbackInterface callback)
        {
            Callback = callback;
            return 0;
        }

        public CH5IHsCommMessage CreateMessage(int businessId, int functionId, int packetType)
        {
            return new CH5IHsCommMessage(businessId, functionId, packetType);
        }

        internal H5Service Service
        {
            get
            {
                lock (connectLock)
                    return client != null && client.Connected ? service : null;
            }
        }

        /// <summary>Sends the request and waits for its answer, copied into response.</summary>
        public int SyncCall(CH5IHsCommMessage request, CH5IHsCommMessage response, int timeout)
        {
            var svc = Service;
            if (svc == null) return -1;
            var task = Task.Run(() => svc.Answer(request.Clone()));
            if (!task.Wait(timeout <= 0 ? 10000 : timeout)) return -3;
            int error = task.Result.Key;
            if (error != 0) return error;
            response.CopyFrom(task.Result.Value);
            return 0;
        }

        /// <summary>Sends the request; its answer, and whatever it subscribes to, arrive through OnReceived.</summary>
        public int AsyncSend(CH5IHsCommMessage request)
        {
            var svc = Service;
            if (svc == null) return -1;
            var copy = request.Clone();
            Task.Run(() =>
            {
                var answer = svc.Answer(copy);
                var cb = Callback;
                if (cb != null) cb.OnReceived(this, answer.Value);
            });
            return 0;
        }

        public CH5IHsComMessageFactory GetMessageFactory() { return new CH5IHsComMessageFactory(); }

        /// <summary>Connects to the current server of the options on another thread; OnConnect or OnError follows.</summary>
        public int AsyncConnect()
        {
            string ip = options.GetServerIp(serverIndex);
            ushort port = options.GetServerPort(serverIndex);
            if (string.IsNullOrEmpty(ip) || port == 0) return -5;
            Task.Run(() => Connect(ip, port));
            return 0;
        }

        public int AsyncConnectEx(string ip, ushort port)
        {
            if (options.SetServerIp(ip, serverIndex) != 0 || options.SetServerPort(port, serverIndex) != 0) return -5;
            return AsyncConnect();
        }

        private void Connect(string ip, ushort port)
        {
            QuoteClient c;
            try
            {
                c = new QuoteClient(ip, port);
            }
            catch (Exception)
            {
                var cb0 = Callback;
                if (cb0 != null) cb0.OnError(this, -1);
                return;
            }
            QuoteClient old;
            lock (connectLock)
            {
                old = client;
                client = c;
                service = new H5Service(c, msg => { var cbp = Callback; if (cbp != null) cbp.OnReceived(this, msg); });
                loggedOn = false;
            }
            if (old != null) old.Dispose();
            c.Closed += () =>
            {
                bool current;
                lock (connectLock) current = client == c;
                var cbc = Callback;
                if (current && cbc != null) cbc.OnClose(this, -1);
            };
            var cb = Callback;
            if (cb != null) cb.OnConnect(this, ip, port, "", 0);
        }

        /// <summary>The SDK's own login with the application key; OnSdkLogin follows, or OnError 1010 without a key.</summary>
        public int AsyncSdkLogin(int timeout)
        {
            if (Service == null) return -1;
            Task.Run(() =>
            {
                var cb = Callback;
                if (cb == null) return;
                if (string.IsNullOrEmpty(appKey)) cb.OnError(this, 1010);
                else cb.OnSdkLogin(this);
            });
            return 0;
        }

        public CH5RegisterAnsInfo RegisterUser(string userName, string password, string phone, string email)
        {
            return new CH5RegisterAnsInfo { UserName = userName ?? "", Result = "fail", Error = "the quote server keeps no user accounts" };
        }

        public CH5LoginAnsInfo LoginByUser(string userName, string password, string imei)
        {
            return Login(userName);
        }

        public CH5LoginAnsInfo LoginByToken(string token, string authId, string imei)
        {
            var a = Login("");
            a.AuthId = authId ?? "";
            return a;
        }

        private CH5LoginAnsInfo Login(string userName)
        {
            if (Service == null)
                return new CH5LoginAnsInfo { UserName = userName ?? "", Result = "1", Error = H5GetError(-1) };
            loggedOn = true;
            return new CH5LoginAnsInfo { UserName = userName ?? "", Result = "0", Token = Guid.NewGuid().ToString("N") };
        }

        private static string H5GetError(int no) { return CPH5Interface.H5GetErrorStringByErrorNo(no); }

        public int SwitchConnectIndex(int index)
        {
            if (index < 0 || index >= options.GetServerCount()) return -5;
            serverIndex = index;
            Close();
            return AsyncConnect();
        }

        public int AddIpAndPort(string ipaddr, ushort port)
        {
            int index = options.GetServerCount();
            options.SetServerIp(ipaddr, index);
            options.SetServerPort(port, index);
            return index;
        }

        public int ChangeIpAndPort(int index, string ipaddr, ushort port)
        {
            if (index < 0 || index >= options.GetServerCount()) return -5;
            options.SetServerIp(ipaddr, index);
            options.SetServerPort(port, index);
            return 0;
        }

        public int GetIpAndPort(int index, ref string ipaddr, ref ushort port)
        {
            if (index < 0 || index >= options.GetServerCount()) return -5;
            ipaddr = options.GetServerIp(index);
            port = options.GetServerPort(index);
            return 0;
        }

        public int GetAddressCount() { return options.GetServerCount(); }

        public int Logout()
        {
            if (!loggedOn) return -1;
            loggedOn = false;
            return 0;
        }

        public int Disconnect()
        {
            bool had = Close();
            var cb = Callback;
            if (had && cb != null) cb.OnClose(this, 0);
            return 0;
        }

        internal bool Close()
        {
            QuoteClient c;
            lock (connectLock)
            {
                c = client;
                client = null;
                service = null;
                loggedOn = false;
            }
            if (c != null)
            {
                if (c.Connected) c.Dispose();
                return true;
            }
            return false;
        }

        public long GetTemplateFeature(int businessId, int functionId, int packetType)
        {
            return ((long)businessId << 32) | ((long)(ushort)functionId << 8) | (uint)(packetType & 0xFF);
        }

        public CH5IHsCommMessage CreateBatchMessage() { return new CH5IHsCommMessage(3, 1006, 0); }

        public int AddMessagetoBatch(CH5IHsCommMessage request, CH5IHsCommMessage batchMsg)
        {
            if (request == null || batchMsg == null || batchMsg.Function != 1006) return -5;
            batchMsg.Batch.Add(request.Clone());
            return 0;
        }

        public CH5AnsBatch GetBatchInfo(CH5IHsCommMessage batchMsg)
        {
            return batchMsg == null || batchMsg.Function != 1006 ? null : new CH5AnsBatch(batchMsg.Batch.ToList());
        }

        public void Dispose()
        {
            Close();
        }
    }
}
