// Stand-in for the H5 SDK's .NET wrapper (h5sdkCSharp): the speed test, which times a TCP connection to each
// endpoint and reports it through the callback.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;

namespace h5sdkCSharp
{
    public enum CH5VelocimetryErrorNo
    {
        TIME_OUT = 1,
        USER_CANCEL,
        PORT_NOT_OPEN,
        SERVER_CLOSE
    }

    public class CH5Endpoint
    {
        public string Ip = "";
        public ushort Port;
        public byte[] UserData = new byte[0];
    }

    public abstract class CH5VelocimetryCallbackInterface
    {
        /// <summary>0 goes on with the test, anything else stops it.</summary>
        public virtual int OnVelocimetrySucceed(CH5Endpoint endpoint, int delay, int load) { return 0; }
        public virtual int OnVelocimetryFail(CH5Endpoint endpoint, CH5VelocimetryErrorNo errorNo) { return 0; }
        public virtual int OnVelocimetryComplete() { return 0; }
    }

    public class CH5Velocimetry
    {
        private volatile bool stopped;

        /// <summary>Tests the endpoints one after the other on another thread.</summary>
        public int Start(List<CH5Endpoint> endpoints, int timeout, CH5VelocimetryCallbackInterface callback)
        {
            if (endpoints == null || callback == null) return -5;
            stopped = false;
            var list = new List<CH5Endpoint>(endpoints);
            var thread = new Thread(() =>
            {
                foreach (var ep in list)
                {
                    if (stopped)
                    {
                        callback.OnVelocimetryFail(ep, CH5VelocimetryErrorNo.USER_CANCEL);
                        continue;
                    }
                    var watch = Stopwatch.StartNew();
                    int answer;
                    using (var tcp = new TcpClient())
                    {
                        try
                        {
                            var connect = tcp.BeginConnect(ep.Ip, ep.Port, null, null);
                            if (!connect.AsyncWaitHandle.WaitOne(timeout))
                                answer = callback.OnVelocimetryFail(ep, CH5VelocimetryErrorNo.TIME_OUT);
                            else
                            {
                                tcp.EndConnect(connect);
                                answer = callback.OnVelocimetrySucceed(ep, (int)watch.ElapsedMilliseconds, 0);
                            }
                        }
                        catch (Exception)
                        {
                            answer = callback.OnVelocimetryFail(ep, CH5VelocimetryErrorNo.PORT_NOT_OPEN);
                        }
                    }
                    if (answer != 0) stopped = true;
                }
                callback.OnVelocimetryComplete();
            });
            thread.IsBackground = true;
            thread.Start();
            return 0;
        }

        public void Stop() { stopped = true; }
    }
}
