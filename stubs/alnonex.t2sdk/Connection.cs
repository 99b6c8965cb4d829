// Stand-in for the alnonex.t2sdk library: the T2 connection, its callback interface and the password encoder.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using alnonex.mcapi;

namespace alnonex.t2sdk
{
    /// <summary>Callbacks a connection raises; the caller derives from it.</summary>
    public abstract class CT2CallbackInterface
    {
        public virtual void OnConnect(CT2Connection lpConnection) { }
        public virtual void OnSafeConnect(CT2Connection lpConnection) { }
        public virtual void OnRegister(CT2Connection lpConnection) { }
        public virtual void OnClose(CT2Connection lpConnection) { }
        public virtual unsafe void OnSent(CT2Connection lpConnection, int hSend, void* lpData, int nLength, int nQueuingData) { }
        public virtual void OnReceivedBiz(CT2Connection lpConnection, int hSend, string lppStr, CT2UnPacker lppUnPacker, int nResult) { }
        public virtual void OnReceivedBizEx(CT2Connection lpConnection, int hSend, CT2RespondData lpRetData, string lppStr, CT2UnPacker lppUnPacker, int nResult) { }
        public virtual void OnReceivedBizMsg(CT2Connection lpConnection, int hSend, CT2BizMessage lpMsg) { }
    }

    /// <summary>Password encoding used for password fields of requests.</summary>
    public static class CClbT2sdk
    {
        private static readonly byte[] Key = { 0x54, 0x32, 0x73, 0x64, 0x6B, 0x21, 0x5A, 0x17 };

        public static byte[] EncodeExCSharp(byte[] text)
        {
            var b = new byte[text.Length];
            for (int i = 0; i < b.Length; i++) b[i] = (byte)(text[i] ^ Key[i % Key.Length] ^ (byte)i);
            return b;
        }

        internal static byte[] DecodeExCSharp(byte[] data)
        {
            return EncodeExCSharp(data);
        }
    }

    /// <summary>
    /// A connection to the T2 server named by the "servers" setting (host:port, several separated by ';' or ',').
    /// </summary>
    public class CT2Connection : IDisposable
    {
        public const int StatusRegistered = 0x02 | 0x08 | 0x20;

        private readonly CT2Configinterface config;
        private CT2CallbackInterface callback;
        private TcpClient client;
        private NetworkStream stream;
        private readonly object writeLock = new object();
        private readonly object stateLock = new object();
        private int status;
        private bool closing;
        private int nextHandle;
        private int nextSubIndex;
        private string lastMcError = "";
        private readonly ConcurrentDictionary<int, Waiter<CT2BizMessage>> replies = new ConcurrentDictionary<int, Waiter<CT2BizMessage>>();
        private readonly ConcurrentDictionary<int, Waiter<int>> subAcks = new ConcurrentDictionary<int, Waiter<int>>();
        private readonly ConcurrentDictionary<int, CT2SubscribeInterface> subscriptions = new ConcurrentDictionary<int, CT2SubscribeInterface>();

        private class Waiter<T>
        {
            public readonly ManualResetEventSlim Done = new ManualResetEventSlim(false);
            public T Value;
        }

        public CT2Connection(CT2Configinterface config)
        {
            this.config = config;
        }

        public int Create2BizMsg(CT2CallbackInterface cb)
        {
            callback = cb;
            return 0;
        }

        public int Connect(uint timeout)
        {
            TcpClient tcp = null;
            lock (stateLock)
            {
                if (client != null && status == StatusRegistered) return 0;
                string servers = config?.GetString("sdk", "servers", "") ?? "";
                var addresses = servers.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (addresses.Length == 0) return -1;
                foreach (string address in addresses)
                {
                    int colon = address.LastIndexOf(':');
                    if (colon <= 0 || !int.TryParse(address.Substring(colon + 1), out int port)) continue;
                    var candidate = new TcpClient();
                    try
                    {
                        var task = candidate.ConnectAsync(address.Substring(0, colon).Trim(), port);
                        if (task.Wait((int)Math.Min(timeout, int.MaxValue)) && candidate.Connected)
                        {
                            tcp = candidate;
                            break;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    candidate.Close();
                }
                if (tcp == null) return -2;
                client = tcp;
                stream = tcp.GetStream();
                closing = false;
                status = StatusRegistered;
                var reader = new Thread(() => ReadLoop(tcp, stream)) { IsBackground = true, Name = "T2Connection" };
                reader.Start();
            }
            callback?.OnConnect(this);
            callback?.OnSafeConnect(this);
            callback?.OnRegister(this);
            return 0;
        }

        public int GetStatus()
        {
            return status;
        }

        public string GetRealAddress()
        {
            try { return client?.Client?.RemoteEndPoint?.ToString() ?? ""; } catch (Exception) { return ""; }
        }

        public string GetSelfAddress()
        {
            try { return client?.Client?.LocalEndPoint?.ToString() ?? ""; } catch (Exception) { return ""; }
        }

        public string GetSelfMac()
        {
            try
            {
                var nic = NetworkInterface.GetAllNetworkInterfaces()
                    .FirstOrDefault(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
                return nic?.GetPhysicalAddress().ToString() ?? "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        public string GetErrorMsg(int code)
        {
            switch (code)
            {
                case 0: return "success";
                case -1: return "no server address in the settings";
                case -2: return "cannot connect to the server";
                case -3: return "not connected";
                case -4: return "timed out waiting for the answer";
                case -5: return "sending failed";
                default: return "error " + code;
            }
        }

        public string GetMCLastError()
        {
            return lastMcError;
        }

        /// <summary>Sends a message; returns its send handle, or a negative code.</summary>
        public int SendBizMsg(CT2BizMessage msg, int asyFlag)
        {
            var s = stream;
            if (s == null || status != StatusRegistered) return -3;
            int handle = Interlocked.Increment(ref nextHandle);
            if (asyFlag == 0) replies[handle] = new Waiter<CT2BizMessage>();
            try
            {
                byte[] body = msg.ToBytes();
                T2Wire.Send(s, writeLock, T2Wire.Biz, w => { w.Write(handle); T2Wire.WriteBytes(w, body); });
            }
            catch (Exception)
            {
                replies.TryRemove(handle, out _);
                return -5;
            }
            return handle;
        }

        /// <summary>Waits for the answer to a synchronous send.</summary>
        public int RecvBizMsg(int hSend, out CT2BizMessage msg, int timeout, int flag)
        {
            msg = null;
            if (!replies.TryGetValue(hSend, out var waiter)) return -3;
            bool got = waiter.Done.Wait(timeout);
            replies.TryRemove(hSend, out _);
            if (!got) return -4;
            msg = waiter.Value;
            return 0;
        }

        public CT2SubscribeInterface NewSubscriber(CT2SubCallbackInterface cb, string name, int timeout, int initRecvQLen, int stepRecvQLen)
        {
            if (stream == null || status != StatusRegistered)
            {
                lastMcError = GetErrorMsg(-3);
                return null;
            }
            return new CT2SubscribeInterface(this, cb, name);
        }

        internal int Subscribe(CT2SubscribeInterface sub, CT2SubscribeParamInterface param, int timeout)
        {
            var s = stream;
            if (s == null || status != StatusRegistered) return -3;
            int index = Interlocked.Increment(ref nextSubIndex);
            var waiter = new Waiter<int>();
            subAcks[index] = waiter;
            subscriptions[index] = sub;
            try
            {
                T2Wire.Send(s, writeLock, T2Wire.Subscribe, w =>
                {
                    w.Write(index);
                    w.Write(param.TopicName ?? "");
                    T2Wire.WritePairs(w, param.Filters);
                    T2Wire.WriteBytes(w, param.AppData);
                });
            }
            catch (Exception)
            {
                subAcks.TryRemove(index, out _);
                subscriptions.TryRemove(index, out _);
                return -5;
            }
            bool got = waiter.Done.Wait(timeout);
            subAcks.TryRemove(index, out _);
            int result = got ? waiter.Value : -4;
            if (result <= 0)
            {
                subscriptions.TryRemove(index, out _);
                lastMcError = GetErrorMsg(result);
            }
            return result;
        }

        internal int Unsubscribe(int index)
        {
            if (!subscriptions.TryRemove(index, out _)) return -1;
            var s = stream;
            if (s == null) return -3;
            try
            {
                T2Wire.Send(s, writeLock, T2Wire.Cancel, w => w.Write(index));
            }
            catch (Exception)
            {
                return -5;
            }
            return 0;
        }

        private void ReadLoop(TcpClient tcp, NetworkStream s)
        {
            try
            {
                while (true)
                {
                    var r = T2Wire.Read(s, out byte kind);
                    if (r == null) break;
                    try
                    {
                        Dispatch(kind, r);
                    }
                    catch (Exception ex) when (!(ex is IOException))
                    {
                        // A failing callback loses its own message only; the connection keeps reading.
                        System.Diagnostics.Trace.WriteLine(ex);
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            bool lost;
            lock (stateLock)
            {
                lost = client == tcp && !closing;
                if (client == tcp)
                {
                    status = 0;
                    client = null;
                    stream = null;
                    subscriptions.Clear();
                }
            }
            tcp.Close();
            if (lost) callback?.OnClose(this);
        }

        private void Dispatch(byte kind, BinaryReader r)
        {
            if (kind == T2Wire.Biz)
            {
                int handle = r.ReadInt32();
                var msg = new CT2BizMessage();
                if (!msg.FromBytes(T2Wire.ReadBytes(r))) return;
                if (replies.TryGetValue(handle, out var waiter))
                {
                    waiter.Value = msg;
                    waiter.Done.Set();
                }
                else
                {
                    callback?.OnReceivedBizMsg(this, handle, msg);
                }
            }
            else if (kind == T2Wire.SubscribeAck)
            {
                int index = r.ReadInt32();
                int result = r.ReadInt32();
                if (subAcks.TryGetValue(index, out var waiter))
                {
                    waiter.Value = result;
                    waiter.Done.Set();
                }
            }
            else if (kind == T2Wire.Publish)
            {
                int index = r.ReadInt32();
                string topic = r.ReadString();
                byte[] filter = T2Wire.ReadBytes(r);
                byte[] app = T2Wire.ReadBytes(r);
                byte[] data = T2Wire.ReadBytes(r);
                if (subscriptions.TryGetValue(index, out var sub)) sub.Deliver(index, topic, filter, app, data);
            }
        }

        public int Close()
        {
            lock (stateLock)
            {
                closing = true;
                status = 0;
                client?.Close();
                client = null;
                stream = null;
            }
            return 0;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
