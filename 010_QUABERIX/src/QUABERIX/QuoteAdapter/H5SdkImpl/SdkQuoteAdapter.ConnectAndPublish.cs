/*
 * Connects the quote sessions of an SDK-based adapter, probes server latency and pushes queued
 * quote snapshots out as events. Connect works in two modes keyed by isHeartbeatEnabled: the first
 * call starts every session, and later calls reconnect and log in each Level2 session. In both
 * modes a failed Level2 session has its markets in sessionsByMarket remapped to another session,
 * and an L2 login-out event is raised. The ServerTest overloads start a velocimetry probe and
 * block until it completes or 8 seconds pass, writing delay, load and liveness into the given
 * ServerInfo objects. The Publish methods each drain one blocking queue and raise the matching
 * event for every item.
 */
using Alnonex.H5.SDK;
using HSUCF.Log;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using System;
using System.Text;
using System.Threading;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;

namespace QUABERIX.QuoteAdapter.H5SdkImpl
{
    public partial class SdkQuoteAdapter : VirtualQuoteBase
    {
        /// <summary>
        /// Only the first call starts the sessions and sets the flag. Later calls re-establish
        /// Level2 sessions instead. Both paths end by initializing the anomaly service and opening
        /// the monitoring session.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Connect(int timeout = 10)
        {
            if (!isHeartbeatEnabled)
            {
                h5Adapter.StartAllSessions(false);
                this.isHeartbeatEnabled = true;

                // Several markets can map to the same session object, so Distinct makes each
                // session get handled once.
                foreach (var sessionObj in sessionsByMarket.Values.Distinct())
                {
                    //主备双下 > 并且没登录成功
                    if (sessionObj.QuoteLevelTag == (int)ConnectType.Level2 && !sessionObj.Logon)
                    {
                        this.RaiseOnL2LoginOut(this, FindServerInfo(sessionObj), L2LoginOutType.ConnectFailed, null);

                        var l2Dics = this.sessionsByMarket.Where(p => p.Value == sessionObj);

                        if (l2Dics != null)
                        {
                            foreach (var item in l2Dics)
                            {
                                // Every market served by the failed session now resolves to
                                // backupSession, so later lookups by market code go to the backup.
                                this.sessionsByMarket[item.Key] = this.backupSession;
                            }
                        }
                        var serverObj = FindServerInfo(sessionObj);
                        if (serverObj != null)
                        {
                            // When the server still has backup connections, the session is skipped
                            // here and stays subscribed and connected.
                            if (serverObj.BackupConnects?.Count > 0)
                            {
                                continue;//同板块下还有处于备用状态
                            }
                        }
                        // The handlers are detached before Disconnect, so events raised while this
                        // session closes do not reach the adapter's handlers.
                        sessionObj.OnStartEvent -= OnSessionStart;
                        sessionObj.OnCloseEvent -= OnSessionClose;
                        sessionObj.OnErrorEvent -= OnSessionError;
                        sessionObj.OnCoreEvent -= OnSessionCore;
                        sessionObj.OnReceivedEvent -= OnSessionReceived;
                        sessionObj.OnRequestTimeOutEvent -= OnSessionRequestTimeOut;
                        sessionObj.Disconnect();
                    }
                }
            }
            else
            {         
                foreach (var sessionObj in sessionsByMarket.Values.Distinct())
                {
                    // Sessions that are not Level2 are left as they are on reconnect.
                    if (sessionObj.QuoteLevelTag != (int)ConnectType.Level2) continue;
                    // Connecting is asynchronous, so the login below waits up to timeout seconds
                    // for the connection to come up.
                    if (!sessionObj.Connected)
                    {
                        sessionObj.AsyncConnect();
                        // SpinUntil returns as soon as Connected is true or the timeout passes;
                        // with the default of 10 it waits at most 10 seconds. The login below runs
                        // either way.
                        SpinWait.SpinUntil(() => sessionObj.Connected, TimeSpan.FromSeconds(timeout));
                    }
                    var loginResult = sessionObj.LoginByUser(sessionObj.Options.UserName, sessionObj.Options.Password, null);
                    // Any login error counts as a failure except that one exact message. That
                    // message and success both go to UpdateConnectedStatus.
                    if (loginResult.HasError && loginResult.Error != "用户不可用")
                    {
                        var failedServer = FindServerInfo(sessionObj);
                        // IsConnected is true only when the session is both connected and logged
                        // on. The status is set to Disconnected regardless.
                        failedServer.IsConnected = sessionObj.Connected && sessionObj.Logon;
                        failedServer.Status = SessionStatus.Disconnected;
                        if (failedServer.QuoteLevel == QuoteLevel.L2)
                        {
                            // The substitute is whatever ResolveSession returns for an empty key,
                            // and it takes over every market the failed session served.
                            var tempSessionObj = this.ResolveSession(string.Empty);
                            var l2Dics = this.sessionsByMarket.Where(p => p.Value == sessionObj);
                            if (l2Dics != null)
                            {
                                foreach (var item in l2Dics)
                                {
                                    this.sessionsByMarket[item.Key] = tempSessionObj;
                                    
                                    var serverObj = FindServerInfo(tempSessionObj);
                                    // The market's exchange entry on the substitute server is
                                    // flagged in use, and a status change is raised with that
                                    // server's current status.
                                    if (serverObj.ExchangesDic != null && serverObj.ExchangesDic.ContainsKey(item.Key))
                                    {
                                        serverObj.ExchangesDic[item.Key].IsInUse = true;
                                        this.RaiseOnSessionStatusChanged(this, serverObj, serverObj.ExchangesDic[item.Key], serverObj.Status);
                                    }
                                }
                            }
                            // This is raised after the remapping, so listeners already see the
                            // substitute session in place.
                            this.RaiseOnL2LoginOut(this, failedServer, L2LoginOutType.ConnectFailed, loginResult.Error);
                        }
                    }
                    else
                    {
                        this.UpdateConnectedStatus(sessionObj);
                    }
                }
            }

           
            (AnomalySignal as AnomalySignalService).Initialize();
            (MonitoringSignal as MonitoringSignalService).OpenSession();

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ServerSwitch(ServerInfo server, ServerInfo originalServer = null)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<ServerInfo> ServerTest(Action<int, ServerInfo> callback = null)
        {
            return default(List<ServerInfo>);
        }

        /// <summary>
        /// Probes one server and writes the outcome into it. On success, IsConnected, IsAlive,
        /// Delay and Load are set. On failure, the two flags are cleared.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ServerTest(ref ServerInfo server, Action<int, ServerInfo> callback = null)
        {
            var serverTestEvent = new AutoResetEvent(false);
            var velocimetry = h5Adapter.CreateVelocimetry();
            // A ref parameter cannot be captured by a lambda. This local holds the same ServerInfo
            // reference, so the handlers update the caller's object.
            var dummyServer = server;
            velocimetry.OnSucceedEvent +=
                (endpoint, delay, load) =>
                {
                    dummyServer.IsConnected = true;
                    dummyServer.IsAlive = true;
                    dummyServer.Delay = delay;
                    dummyServer.Load = load;
                    return 0;
                };
            velocimetry.OnFailEvent +=
                (endpoint, errorNo) =>
                {
                    dummyServer.IsConnected = false;
                    dummyServer.IsAlive = false;
                    return 0;
                };
            velocimetry.OnCompleteEvent +=
                 () =>
                 {
                     serverTestEvent.Set();
                     return 0;

                 };
            var points = new List<Endpoint>();
            var point = new Alnonex.H5.SDK.Endpoint();
            point.IP = server.IP;
            point.Port = (ushort)server.Port;
            if (!string.IsNullOrEmpty(server.Name))
            {
                // The server name travels with the endpoint as bytes in the system default
                // encoding.
                point.UserData = Encoding.Default.GetBytes(server.Name);
            }
            points.Add(point);
            velocimetry.Start(points, 1000);
            // Returns when OnCompleteEvent fires or after 8000 ms, whichever comes first. After a
            // timeout the fields may still be unset, and later callbacks can change them
            // afterwards.
            serverTestEvent.WaitOne(1000 * 8);
        }

        /// <summary>
        /// Probes all given servers in one velocimetry run and matches each callback back to its
        /// ServerInfo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ServerTest(ref List<ServerInfo> servers, Action<int, ServerInfo> callback = null)
        {
            var serverTestEvent = new AutoResetEvent(false);
            var dummyServers = servers;
            var velocimetry = h5Adapter.CreateVelocimetry();
            velocimetry.OnSucceedEvent +=
                (endpoint, delay, load) =>
                {
                    // A success result is matched on both IP and port.
                    var delayInfo = dummyServers.Find(p => p.IP == endpoint.IP && p.Port == endpoint.Port);
                    // A result whose IP and port match no server in the list is ignored.
                    if (delayInfo != null)
                    {
                        delayInfo.IsConnected = true;
                        delayInfo.IsAlive = true;
                        delayInfo.Delay = delay;
                        delayInfo.Load = load;
                    }
                    return 0;
                };
            velocimetry.OnFailEvent +=
                (endpoint, errorNo) =>
                {
                    // Failures are matched on IP and port the same way as successes.
                    var server = dummyServers.Find(p => p.IP == endpoint.IP && p.Port == endpoint.Port);
                    if (server != null)
                    {
                        server.IsConnected = false;
                        server.IsAlive = false;
                    }
                    return 0;
                };
            velocimetry.OnCompleteEvent +=
                 () =>
                 {
                     serverTestEvent.Set();
                     return 0;
                 };
            var points = new List<Endpoint>();
            foreach (var ss in servers)
            {
                var point = new Alnonex.H5.SDK.Endpoint();
                point.IP = ss.IP;
                // The cast is unchecked by default, so a port above 65535 wraps; for example,
                // 65536 becomes 0.
                point.Port = (ushort)ss.Port;
                if (!string.IsNullOrEmpty(ss.Name))
                {
                    point.UserData = Encoding.Default.GetBytes(ss.Name);
                }
                points.Add(point);
            }
            velocimetry.Start(points, 1000);
            // A single 8-second wait covers the whole batch, not each server.
            serverTestEvent.WaitOne(1000 * 8);
        }

        /// <summary>
        /// Blocks the calling thread. GetConsumingEnumerable waits while the queue is empty and
        /// ends only after CompleteAdding has been called and the queue is drained.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PublishQuoteSnapshots()
        {

            foreach (var quoteSnap in quoteSnapshotQueue.GetConsumingEnumerable())
            {
                try
                {
                    this.RaiseOnPublished(this, quoteSnap);
                }
                catch (Exception exs)
                {
                    // An exception thrown by a subscriber is logged at DEBUG and the loop goes on,
                    // so one failing handler does not stop later snapshots.
                    QuoteAdapterLogger.Logger.LogException(exs, default(string), HSLogLevel.DEBUG);
                }
            }

        }

        /// <summary>
        /// Works the same way as PublishQuoteSnapshots, but for the pre/post-market queue and its
        /// event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PublishPrePostSnapshots()
        {
            foreach (var quoteSnap in prePostSnapshotQueue.GetConsumingEnumerable())
            {
                try
                {
                    this.RaiseOnPrePostQuotePublished(this, quoteSnap);
                }
                catch (Exception exs)
                {
                    QuoteAdapterLogger.Logger.LogException(exs, default(string), HSLogLevel.DEBUG);
                }
            }

        }
        /// <summary>
        /// Consumes hkvcmSnapQueue until adding completes, raising one event per item and logging
        /// handler exceptions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PublishHkvcmSnapshots()
        {
            foreach (var hkvcmQuote in hkvcmSnapQueue.GetConsumingEnumerable())
            {
                try
                {
                    this.RaiseOnHKVCMQuotePublished(this, hkvcmQuote);
                }
                catch (Exception exs)
                {
                    QuoteAdapterLogger.Logger.LogException(exs, default(string), HSLogLevel.DEBUG);
                }
            }
        }
        /// <summary>
        /// Consumes hkcasSnapQueue the same way, with each item going to the HKCAS published event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PublishHkcasSnapshots()
        {
            foreach (var hkcasQuote in hkcasSnapQueue.GetConsumingEnumerable())
            {
                try
                {
                    this.RaiseOnHKCASQuotePublished(this, hkcasQuote);
                }
                catch (Exception exs)
                {
                    QuoteAdapterLogger.Logger.LogException(exs, default(string), HSLogLevel.DEBUG);
                }
            }
        }
    }
}
