/*
 * Wraps a native CH5Session so quote code can connect, log in and exchange messages through it,
 * and turns the SDK's callbacks into .NET events. StartSession registers the adapter as the
 * callback target; OnConnect then asks the SDK for its login step, OnSdkLogin starts RunLogin on a
 * pool thread, and RunLogin sets Logon and raises OnStartEvent once the credentials are accepted.
 * SyncCall and AsyncSend refuse to run until both Connected and Logon are true, and SyncCall
 * counts consecutive -3 results so that calls are suspended for a while after three of them.
 * OnClose and OnCore clear the connection flags and reconnect, unless Disconnect was called after
 * the last AsyncConnect. Native return codes are mapped to H5SDK.ErrorCode values for the events,
 * and callers get an H5SessionException carrying a looked-up message.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using h5sdkCSharp;
using Alnonex.H5.SDK;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using LookupStrings;

namespace QuoteSessions
{
    /// <summary>
    /// Implements both the SDK callback interface and ISession on one object, so the instance that
    /// callers use for calls also receives the connect, login, receive, close, error and core
    /// notifications; the state fields are written from those callbacks and read by the call
    /// methods.
    /// </summary>
    internal class H5SessionAdapter : CH5ISdkCallbackInterface, ISession, IDisposable
    {
        /// <summary>
        /// Native session; it is null only after Dispose, which the address, batch and login
        /// methods check and turn into ArgumentNullException.
        /// </summary>
        private CH5Session session;
        /// <summary>
        /// Used only by SyncCallWithLock, so only calls made through that method are serialized
        /// against each other.
        /// </summary>
        private object syncLock;
        /// <summary>
        /// Supplies the token for the login task in flight; OnSdkLogin replaces it, and CancelLogin
        /// cancels, disposes and clears it.
        /// </summary>
        private CancellationTokenSource loginCancellation;
        private QUABERIX.Common.Models.IQuoteLogger logger;
        private string logPrefix;
        /// <summary>
        /// Connected is set by OnConnect and Logon by RunLogin; StartSession, OnClose and OnCore
        /// clear both, and SyncCall and AsyncSend require both.
        /// </summary>
        private bool connected;
        private bool logon;
        private string peerIP;
        private ushort peerPort;
        private Alnonex.H5.SDK.ISessionOptions options;
        /// <summary>
        /// True from StartSession until RunLogin finishes an attempt, or until OnClose or OnCore; a
        /// cancelled RunLogin leaves it unchanged.
        /// </summary>
        private bool loginPending;
        /// <summary>
        /// Starts at -1; only SwitchConnectIndex writes it, and only before StartSession enables
        /// multi-address mode.
        /// </summary>
        private int connectIndex;
        private bool multiAddressEnabled;
        /// <summary>
        /// Set by Disconnect and cleared by both AsyncConnect overloads; while it is set, Reconnect
        /// does nothing, so a close after a deliberate disconnect is not followed by a new connect.
        /// </summary>
        private bool manualDisconnect;
        private int quoteLevelTag;
        /// <summary>
        /// Milliseconds that replace the timeout passed to SyncCall; -1 means the caller's value is
        /// used.
        /// </summary>
        private int overrideTimeout;
        /// <summary>
        /// Seconds that calls stay suspended after the third consecutive timeout; -1 selects a
        /// default of 10 seconds.
        /// </summary>
        private int timeoutResetSeconds;
        /// <summary>
        /// Counts back-to-back SyncCall results of -3; other error codes leave it unchanged.
        /// </summary>
        private int consecutiveFailures;
        /// <summary>
        /// End of the suspension window; SyncCall checks it only while the failure count is at
        /// least 3.
        /// </summary>
        private DateTime timeoutUntil;

        /// <summary>
        /// OnStartEvent is raised with null extra data after a successful login, and with
        /// TimeOutReset set when a failure streak is cleared, so subscribers can tell the two cases
        /// apart by the second argument.
        /// </summary>
        public event OnStartEventHandler OnStartEvent;
        public event OnReceivedEventHandler OnReceivedEvent;
        public event OnCloseEventHandler OnCloseEvent;
        public event OnErrorEventHandler OnErrorEvent;
        public event OnCoreEventHandler OnCoreEvent;
        public event OnRequestTimeOutEventHandler OnRequestTimeOutEvent;

        public bool Connected
        {
            get { return this.connected; }
            internal set { this.connected = value; }
        }

        public bool Logon
        {
            get { return this.logon; }
            internal set { this.logon = value; }
        }

        public string PeerIP
        {
            get { return this.peerIP; }
            internal set { this.peerIP = value; }
        }

        public ushort PeerPort
        {
            get { return this.peerPort; }
            internal set { this.peerPort = value; }
        }

        public ISessionOptions Options
        {
            get { return this.options; }
            private set { this.options = value; }
        }

        public bool IsLoginPending()
        {
            return this.loginPending;
        }

        private void SetLoginPending(bool c)
        {
            this.loginPending = c;
        }

        public int GetConnectIndex()
        {
            return this.connectIndex;
        }

        public void SetConnectIndex(int c)
        {
            this.connectIndex = c;
        }

        public bool IsMultiAddressEnabled()
        {
            return this.multiAddressEnabled;
        }

        private void SetMultiAddressEnabled(bool c)
        {
            this.multiAddressEnabled = c;
        }

        private bool IsManualDisconnect()
        {
            return this.manualDisconnect;
        }

        private void SetManualDisconnect(bool c)
        {
            this.manualDisconnect = c;
        }

        public int QuoteLevelTag
        {
            get { return this.quoteLevelTag; }
            set { this.quoteLevelTag = value; }
        }

        public int GetOverrideTimeout()
        {
            return this.overrideTimeout;
        }


        public void SetOverrideTimeout(int c)
        {
            this.overrideTimeout = c;
        }

        public int GetTimeoutResetSeconds()
        {
            return this.timeoutResetSeconds;
        }

        public void SetTimeoutResetSeconds(int c)
        {
            this.timeoutResetSeconds = c;
        }

        public int GetConsecutiveFailures()
        {
            return this.consecutiveFailures;
        }


        /// <summary>
        /// Stores c as the new failure count and reacts to two transitions. Reaching 3 or more
        /// opens a suspension window and raises OnRequestTimeOutEvent with Timeout; each further -3
        /// after the window has expired reopens it. Dropping from a positive count to 0 raises
        /// OnStartEvent with TimeOutReset and ends the window. Example: with timeoutResetSeconds 30
        /// and two earlier failures, a third -3 at time T sets timeoutUntil to T plus 30 seconds.
        /// </summary>
        public void UpdateFailureCount(int c)
        {
            if (c >= 3)
            {
                if (this.GetTimeoutResetSeconds() == -1)
                {
                    this.SetTimeoutUntil(DateTime.Now.AddSeconds(10));
                }
                else
                {
                    this.SetTimeoutUntil(DateTime.Now.AddSeconds(this.GetTimeoutResetSeconds()));
                }
                if (OnRequestTimeOutEvent != null)
                {
                    OnRequestTimeOutEvent(this, H5SDK.ErrorCode.Timeout);
                }
            }
            else
            {
                if (c == 0 && this.consecutiveFailures > 0)
                {
                    // The counter is cleared before the event is raised, so a handler that reads
                    // GetConsecutiveFailures already sees 0.
                    consecutiveFailures = c;
                    // OnStartEvent is raised only when a handler is subscribed. In the constructor
                    // the count is still 0, so this branch cannot run there.
                    if (OnStartEvent != null)
                        OnStartEvent(this, new SessionExtra()
                    {
                        TimeOutReset = true
                    });
                    SetTimeoutUntil(DateTime.Now);
                }
            }
            this.consecutiveFailures = c;
        }

        public DateTime GetTimeoutUntil()
        {
            return this.timeoutUntil;
        }

        public void SetTimeoutUntil(DateTime c)
        {
            this.timeoutUntil = c;
        }

        /// <summary>
        /// c is the native session to wrap and m the options. o is the override timeout in
        /// milliseconds (-1 for none) and s the suspension length in seconds (-1 for the 10-second
        /// default). The session does not yet have this object as its callback; StartSession sets
        /// that.
        /// </summary>
        internal H5SessionAdapter(CH5Session c, SessionOptionsAdapter m, int o, int s)
        {
            this.syncLock = new object();
            // Prepended to the source argument of the error log entries written by the call and
            // connect methods.
            this.logPrefix = StringTable.lM9FGdXZpU(64);
            this.session = c;
            this.Options = m;
            this.SetConnectIndex(-1);
            this.SetMultiAddressEnabled(false);
            this.SetManualDisconnect(false);
            this.logger = QuoteAdapterLogger.Logger;
            this.SetOverrideTimeout(o);
            this.SetTimeoutResetSeconds(s);
            this.UpdateFailureCount(0);
        }

        /// <summary>
        /// Releases the native session and clears the field, so a second call does nothing, and the
        /// methods that check for a null session throw ArgumentNullException afterwards.
        /// </summary>
        public void Dispose()
        {
            if (session != null)
                session.Dispose();
            session = null;
        }

        /// <summary>
        /// Must run before connecting, because registering this object as the callback is what
        /// makes OnConnect, OnSdkLogin and the other overrides fire. Enabling multi-address mode
        /// here switches SwitchConnectIndex from recording the index locally to forwarding it to
        /// the SDK.
        /// </summary>
        public void StartSession()
        {
            session.SetCallback(this);
            Connected = false;
            Logon = false;
            this.SetLoginPending(true);
            this.SetMultiAddressEnabled(true);
        }

        /// <summary>
        /// Wraps the native message in HsCommMessage; a null from the SDK is returned as null
        /// rather than wrapped.
        /// </summary>
        public IHsCommMessage CreateMessage(int c, int m, int o)
        {
            CH5IHsCommMessage r = session.CreateMessage(c, m, o);
            if (r != null)
                return new HsCommMessage(r);
            else
                return null;
        }

        /// <summary>
        /// Sends c and waits up to m milliseconds for the reply, which comes back in a new wrapper
        /// around the response message created here. The checks run in this order: not connected
        /// (code -999999), not logged on (-999998), then an open suspension window (code 0); each
        /// throws without reaching the SDK. c must be an HsCommMessage, because its native message
        /// is taken through a cast.
        /// </summary>
        public IHsCommMessage SyncCall(IHsCommMessage c, int m = 10000)
        {

            CH5IHsCommMessage o = new CH5IHsCommMessage();
            if (!Connected)
                throw new H5SessionException(c.FunctionID, -999999, StringTable.lM9FGdXZpU(136));
            else if (!Logon)
                throw new H5SessionException(c.FunctionID, -999998, StringTable.lM9FGdXZpU(150));
            if (this.GetConsecutiveFailures() >= 3 && DateTime.Now < this.GetTimeoutUntil())
                throw new H5SessionException(c.FunctionID, 0, StringTable.lM9FGdXZpU(170));
            // Example: with overrideTimeout 5000, a call that uses the default of 10000 waits 5000
            // ms; with -1 the 10000 stays.
            if (this.GetOverrideTimeout() != -1 && this.GetOverrideTimeout() != m)
                m = this.GetOverrideTimeout();

            var syncinfo = session.SyncCall((c as HsCommMessage).GetNativeMessage(), o, m);

            // On a nonzero result the unused response is disposed and the error is logged. Only -3
            // counts toward the suspension; any other failure leaves the count unchanged but still
            // throws.
            if (syncinfo != 0)
            {
                o.Dispose();
                var _errMsg_ = Internal.Sdk.H5SdkAdapter.LookupErrorMessage(syncinfo);

                string ss2 = logPrefix + StringTable.lM9FGdXZpU(202);
                string em2 = String.Format(StringTable.lM9FGdXZpU(260), syncinfo, _errMsg_);
                logger.LogError(em2, ss2);

                if (syncinfo == -3)
                {
                    var j = this.GetConsecutiveFailures();
                    this.UpdateFailureCount(j + 1);
                }
                throw new H5SessionException(syncinfo, _errMsg_);
            }

            // Any success clears the streak; if the count was positive, this raises OnStartEvent
            // with TimeOutReset.
            this.UpdateFailureCount(0);

            return new HsCommMessage(o);
        }

        /// <summary>
        /// Unlike SyncCall, this method skips the Connected and Logon checks, the override timeout
        /// and the failure counting. It holds syncLock across the native call, so two callers of
        /// this method never wait on the SDK at the same time. A failure disposes the response and
        /// throws without logging.
        /// </summary>
        public IHsCommMessage SyncCallWithLock(IHsCommMessage c, int m = 10000)
        {
            lock (syncLock)
            {
                CH5IHsCommMessage o = new CH5IHsCommMessage();
                int F = session.SyncCall((c as HsCommMessage).GetNativeMessage(), o, m);
                if (F != 0)
                {
                    o.Dispose();
                    throw new H5SessionException(F, Internal.Sdk.H5SdkAdapter.LookupErrorMessage(F));
                }
                return new HsCommMessage(o);
            }
        }

        /// <summary>
        /// Has the same Connected and Logon preconditions and codes as SyncCall, but returns as
        /// soon as the SDK accepts the message; replies arrive through OnReceived. Failures are
        /// logged and thrown but do not count toward the suspension.
        /// </summary>
        public void AsyncSend(IHsCommMessage c)
        {
            if (!Connected)
                throw new H5SessionException(c.FunctionID, -999999, StringTable.lM9FGdXZpU(136));
            if (!Logon)
                throw new H5SessionException(c.FunctionID, -999998, StringTable.lM9FGdXZpU(150));
            int F = session.AsyncSend((c as HsCommMessage).GetNativeMessage());
            if (F != 0)
            {
                String _errMsg_ = Internal.Sdk.H5SdkAdapter.LookupErrorMessage(F);

                string ss2 = logPrefix + StringTable.lM9FGdXZpU(298);
                string em2 = String.Format(StringTable.lM9FGdXZpU(340), F, _errMsg_);
                logger.LogError(em2, ss2);

                throw new H5SessionException(F, _errMsg_);
            }
        }

        public IHsComMessageFactory GetMessageFactory()
        {
            CH5IHsComMessageFactory r = session.GetMessageFactory();
            if (r != null)
                return new MessageFactory.MessageFactoryWrapper(r);
            else
                return null;
        }

        /// <summary>
        /// Clears the manual-disconnect flag first, so reconnects after later closes are allowed
        /// again even if this call then throws. The outcome of the connect arrives through
        /// OnConnect; a null session throws with code -1, and a nonzero immediate return is logged
        /// and thrown.
        /// </summary>
        public void AsyncConnect()
        {
            this.SetManualDisconnect(false);
            if (session == null)
            {
                string ss2 = logPrefix + StringTable.lM9FGdXZpU(378);
                string em2 = String.Format(StringTable.lM9FGdXZpU(412));
                logger.LogError(em2, ss2);

                throw new H5SessionException(-1, em2);
            }
            logger.LogInfo(StringTable.lM9FGdXZpU(466), StringTable.lM9FGdXZpU(534));
            int r = session.AsyncConnect();
            if (r != 0)
            {
                string _errMsg_ = Internal.Sdk.H5SdkAdapter.LookupErrorMessage(r);
                string ss2 = logPrefix + StringTable.lM9FGdXZpU(378);
                string em2 = String.Format(StringTable.lM9FGdXZpU(608), r, _errMsg_);
                logger.LogError(em2, ss2);
                throw new H5SessionException(r, _errMsg_);
            }
        }

        /// <summary>
        /// Called from OnClose and OnCore, and it returns quietly after Disconnect. Unlike
        /// AsyncConnect, it leaves the manual-disconnect flag unchanged.
        /// </summary>
        public void Reconnect()
        {
            if (this.IsManualDisconnect())
                return;
            logger.LogInfo(StringTable.lM9FGdXZpU(646), StringTable.lM9FGdXZpU(534));
            int r = session.AsyncConnect();
            if (r != 0)
            {
                String _errMsg_ = Internal.Sdk.H5SdkAdapter.LookupErrorMessage(r);

                string ss2 = logPrefix + StringTable.lM9FGdXZpU(724);
                string em2 = String.Format(StringTable.lM9FGdXZpU(768), r, _errMsg_);
                logger.LogError(em2, ss2);
                throw new H5SessionException(r, _errMsg_);
            }
        }

        /// <summary>
        /// Connects to host c on port m through AsyncConnectEx and, like the parameterless
        /// overload, clears the manual-disconnect flag.
        /// </summary>
        public void AsyncConnect(String c, ushort m)
        {
            logger.LogInfo(StringTable.lM9FGdXZpU(810), StringTable.lM9FGdXZpU(882));
            this.SetManualDisconnect(false);
            int r = session.AsyncConnectEx(c, m);
            if (r != 0)
            {
                String _errMsg_ = Internal.Sdk.H5SdkAdapter.LookupErrorMessage(r);

                string ss2 = logPrefix + StringTable.lM9FGdXZpU(960);
                string em2 = String.Format(StringTable.lM9FGdXZpU(608), r, _errMsg_);
                logger.LogError(em2, ss2);

                throw new H5SessionException(r, _errMsg_);
            }
        }

        public long GetTemplateFeature(int c, int m, int o)
        {
            return session.GetTemplateFeature(c, m, o);
        }

        public IHsCommMessage CreateBatchMessage()
        {
            CH5IHsCommMessage r = session.CreateBatchMessage();
            if (r != null)
                return new HsCommMessage(r);
            else
                return null;
        }

        /// <summary>
        /// Both arguments must be HsCommMessage instances; the SDK's result code is returned
        /// unchanged.
        /// </summary>
        public int AddMessagetoBatch(IHsCommMessage c, IHsCommMessage m)
        {
            return session.AddMessagetoBatch((c as HsCommMessage).GetNativeMessage(), (m as HsCommMessage).GetNativeMessage());
        }

        public IAnsBatch GetBatchInfo(IHsCommMessage c)
        {
            if (session == null)
                throw new ArgumentNullException();
            CH5AnsBatch r = session.GetBatchInfo((c as HsCommMessage).GetNativeMessage());
            if (r != null)
                return new Batches.MessageBatch(r);
            else
                return null;
        }

        internal int SetAppInfo(String c, String m)
        {
            if (session == null)
                throw new ArgumentNullException();
            return session.SetAppInfo(c, m);
        }

        public IRegisterAnsInfo RegisterUser(String c, String m, String o, String s)
        {
            if (session == null)
                throw new ArgumentNullException();
            CH5RegisterAnsInfo r = session.RegisterUser(c, m, o, s);
            if (r != null)
                return new Registration.RegisterResult(r);
            else
                return null;
        }

        /// <summary>
        /// Blocking login used by RunLogin. It returns the SDK's answer wrapped, or null, and does
        /// not set Logon itself, so a direct call leaves SyncCall and AsyncSend still rejecting
        /// calls.
        /// </summary>
        public ILoginAnsInfo LoginByUser(String c, String m, String o = null)
        {
            if (session == null)
                throw new ArgumentNullException();
            CH5LoginAnsInfo s = null;
            s = session.LoginByUser(c, m, o);
            if (s != null)
                return new LoginAnsInfo(s);
            else
                return null;
        }

        public ILoginAnsInfo LoginByToken(String c, String m, String o = null)
        {
            if (session == null)
                throw new ArgumentNullException();
            CH5LoginAnsInfo s = session.LoginByToken(c, m, o);
            if (s != null)
                return new LoginAnsInfo(s);
            else
                return null;
        }

        /// <summary>
        /// Before StartSession it only stores c and returns 0. After StartSession the SDK performs
        /// the switch and its return code is passed back, while connectIndex stays unchanged.
        /// </summary>
        public int SwitchConnectIndex(int c)
        {
            if (!IsMultiAddressEnabled())
            {
                SetConnectIndex(c);
                return 0;
            }
            else
            {
                if (session == null)
                    throw new ArgumentNullException();
                return session.SwitchConnectIndex(c);
            }
        }

        public int AddIpAndPort(string c, ushort m)
        {
            if (session == null)
                throw new ArgumentNullException();
            return session.AddIpAndPort(c, m);
        }

        public int ChangeIpAndPort(int c, string m, ushort o)
        {
            if (session == null)
                throw new ArgumentNullException();
            return session.ChangeIpAndPort(c, m, o);
        }

        public int GetIpAndPort(int c, ref string m, ref ushort o)
        {
            if (session == null)
                throw new ArgumentNullException();
            return session.GetIpAndPort(c, ref m, ref o);
        }

        public int GetAddressCount()
        {
            if (session == null)
                throw new ArgumentNullException();
            return session.GetAddressCount();
        }

        /// <summary>
        /// Forwards to the SDK and returns its code; the Logon flag is not changed here.
        /// </summary>
        public int Logout()
        {
            if (session == null)
                throw new ArgumentNullException();
            return session.Logout();
        }

        /// <summary>
        /// Sets the manual-disconnect flag before asking the SDK to disconnect, so the OnClose that
        /// follows finds it set and Reconnect returns without connecting.
        /// </summary>
        public int Disconnect()
        {
            QuoteAdapterLogger.Logger.LogInfo(StringTable.lM9FGdXZpU(1010), StringTable.lM9FGdXZpU(1056));
            if (session == null)
                throw new ArgumentNullException();
            this.SetManualDisconnect(true);
            return session.Disconnect();
        }

        /// <summary>
        /// Runs on a pool thread started by OnSdkLogin. lock(this) keeps runs from overlapping, so
        /// a run started after a cancel waits until the previous one leaves its loop, which can
        /// take up to one 1000 ms sleep. Credentials are chosen in this order: token and auth id
        /// when both are non-empty, then user name and password when both are non-empty, otherwise
        /// an empty user name and password; the Imei is sent with each.
        /// </summary>
        private void RunLogin(CancellationToken c)
        {
            string ss2 = logPrefix + StringTable.lM9FGdXZpU(1126);
            lock (this)
            {
                try
                {
                    ILoginAnsInfo l = null;
                    // Retries once per second while the answer carries the error text compared
                    // below; any other outcome, including null or success, ends the loop.
                    // Cancellation is checked only at the top of each pass.
                    while (!c.IsCancellationRequested)
                    {
                        if (Options.DefaultAuthId != null && Options.DefaultUserToken != null
                            && Options.DefaultAuthId.Length != 0 && Options.DefaultUserToken.Length != 0)
                            l = LoginByToken(Options.DefaultUserToken, Options.DefaultAuthId, Options.Imei);
                        else
                        if (Options.UserName != null && Options.Password != null
                             && Options.UserName.Length != 0 && Options.Password.Length != 0)
                            l = LoginByUser(Options.UserName, Options.Password, Options.Imei);
                        else
                            l = LoginByUser(String.Empty, String.Empty, Options.Imei);
                        if (l != null && l.HasError == true && l.Error == StringTable.lM9FGdXZpU(1176))
                        {
                            Thread.Sleep(1000);
                        }
                        else
                            break;
                    }

                    // A cancelled run leaves Logon and the pending flag unchanged and raises no
                    // event.
                    if (c.IsCancellationRequested)
                        return;
                    Logon = (l != null && !l.HasError) ? true : false;
                    if (Logon)
                    {
                        string em2 = String.Format(StringTable.lM9FGdXZpU(1208));
                        logger.LogInfo(em2, ss2);
                        // The returned token and auth id go into UserToken and AuthId, which are
                        // separate from the Default values read above, so the next run still
                        // chooses its credentials from the defaults.
                        Options.UserToken = l.Token;
                        Options.AuthId = l.AuthId;
                        if (OnStartEvent != null)
                        {
                            // The counter is reset directly instead of through UpdateFailureCount,
                            // so no TimeOutReset event is raised and timeoutUntil stays as it was;
                            // the reset happens only when a start handler is subscribed.
                            consecutiveFailures = 0;
                            OnStartEvent(this, null);
                        }
                    }
                    else
                    {
                        string em2 = String.Format(StringTable.lM9FGdXZpU(1224), l != null ? l.Error : "");
                        logger.LogError(em2, ss2);
                        if (OnErrorEvent != null)
                            OnErrorEvent(this, H5SDK.ErrorCode.Unauthorized);
                    }

                    // Reached after either success or rejection, but skipped when an exception is
                    // thrown, in which case the pending flag stays true.
                    this.SetLoginPending(false);
                }
                catch (Exception e)
                {
                    var _errMsg_ = e.ToString();

                    // The exception is logged with a code of 0 and its full text.
                    string em2 = String.Format(StringTable.lM9FGdXZpU(1248), 0, _errMsg_);
                    logger.LogError(em2, ss2);
                }
            }
        }

        /// <summary>
        /// Records the peer address, narrowing the port to ushort, and asks the SDK to begin its
        /// login step, which returns as OnSdkLogin. ReconnInterval is multiplied by 1000, so a
        /// value of 5 passes 5000.
        /// </summary>
        public override void OnConnect(CH5Session session, String connect_ip, int connect_port, String status_info, int OsErrCode)
        {
            try
            {
                QuoteAdapterLogger.Logger.LogInfo(StringTable.lM9FGdXZpU(1294), StringTable.lM9FGdXZpU(1338));
                this.Connected = true;
                this.PeerIP = connect_ip;
                this.PeerPort = (ushort)connect_port;
                this.session.AsyncSdkLogin(Options.ReconnInterval * 1000);
            }
            catch (Exception ex)
            {
                QuoteAdapterLogger.Logger.LogException(ex, StringTable.lM9FGdXZpU(1406));
            }
        }

        /// <summary>
        /// Cancels any earlier login task before creating a new token source, so only one source is
        /// current at a time. Because the task is started with the token, it does not run at all if
        /// the token is cancelled before it is scheduled.
        /// </summary>
        public override void OnSdkLogin(CH5Session session)
        {
            H5SessionAdapter owner = this;

            try
            {
                CancelLogin();

                loginCancellation = new CancellationTokenSource();
                CancellationToken token = loginCancellation.Token;
                Task.Factory.StartNew(() => owner.RunLogin(token),
                    token, TaskCreationOptions.None, TaskScheduler.Default);
            }
            catch (Exception ex)
            {
                QuoteAdapterLogger.Logger.LogException(ex, StringTable.lM9FGdXZpU(1524));
            }
        }

        /// <summary>
        /// Wraps the message only when a handler is subscribed. When H5SDK.AutoRelease is set, the
        /// wrapper is disposed as soon as the handlers return, so handlers must copy what they need
        /// and not keep the message. Exceptions thrown by handlers are logged here and not passed
        /// back to the SDK.
        /// </summary>
        public override void OnReceived(CH5Session session, CH5IHsCommMessage message)
        {
            try
            {
                if (OnReceivedEvent != null)
                {
                    IHsCommMessage L = new HsCommMessage(message);
                    OnReceivedEvent(this, L);
                    if (H5SDK.AutoRelease)
                    {
                        L.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                QuoteAdapterLogger.Logger.LogException(ex, StringTable.lM9FGdXZpU(1646));
            }
        }

        /// <summary>
        /// Clears Connected, Logon and the pending flag, so SyncCall and AsyncSend reject calls
        /// until a new login succeeds. Unlike OnCore, it does not cancel a running login task;
        /// OsErrCode is mapped through ToErrorCode for the event.
        /// </summary>
        public override void OnClose(CH5Session session, int OsErrCode)
        {
            try
            {
                QuoteAdapterLogger.Logger.LogInfo(StringTable.lM9FGdXZpU(1762), StringTable.lM9FGdXZpU(1802));
                this.Connected = false;
                this.Logon = false;
                this.SetLoginPending(false);
                // Subscribers are told before the reconnect starts, so a failed reconnect cannot
                // hide the close from them. Close, error and core handlers run asynchronously
                // through BeginInvoke, so they never block the SDK thread.
                if (OnCloseEvent != null)
                {
                    OnCloseEvent.BeginInvoke(this, ToErrorCode(OsErrCode), null, null);
                }
                // Any exception thrown by Reconnect is caught and logged below, so it never
                // reaches the SDK.
                this.Reconnect();
            }
            catch (Exception ex)
            {
                QuoteAdapterLogger.Logger.LogException(ex, StringTable.lM9FGdXZpU(1866));
            }
        }

        /// <summary>
        /// Cancels any login in progress and reports the mapped code, but leaves Connected and
        /// Logon unchanged and starts no reconnect.
        /// </summary>
        public override void OnError(CH5Session session, int OsErrCode)
        {
            try
            {

                QuoteAdapterLogger.Logger.LogInfo(StringTable.lM9FGdXZpU(1986), StringTable.lM9FGdXZpU(2026));
                CancelLogin();
                if (OnErrorEvent != null)
                {
                    OnErrorEvent.BeginInvoke(this, ToErrorCode(OsErrCode), null, null);
                }
            }
            catch (Exception ex)
            {
                QuoteAdapterLogger.Logger.LogException(ex, StringTable.lM9FGdXZpU(2090));
            }
        }

        /// <summary>
        /// Handled like OnClose, except that it also cancels a running login and passes no error
        /// code to the subscriber.
        /// </summary>
        public override void OnCore(CH5Session session)
        {
            try
            {
                QuoteAdapterLogger.Logger.LogInfo(StringTable.lM9FGdXZpU(2210), StringTable.lM9FGdXZpU(2248));
                this.Connected = false;
                this.Logon = false;
                this.SetLoginPending(false);
                CancelLogin();
                if (OnCoreEvent != null)
                {
                    OnCoreEvent.BeginInvoke(this, null, null);
                }
                this.Reconnect();
            }
            catch (Exception ex)
            {
                QuoteAdapterLogger.Logger.LogException(ex, StringTable.lM9FGdXZpU(2310));
            }
        }

        /// <summary>
        /// Cancel runs before Dispose so that a RunLogin loop holding the token sees the request.
        /// Clearing the field means a second call finds null and does nothing.
        /// </summary>
        private void CancelLogin()
        {
            if (loginCancellation != null)
            {
                loginCancellation.Cancel();
                loginCancellation.Dispose();
            }
            loginCancellation = null;
        }

        /// <summary>
        /// Maps 0 to Successed, -3 and 1005 to Timeout, 1010 to Unauthorized and -1 to
        /// Disconnected; any other code stays Unkown. Example: OnClose with OsErrCode 1005 reports
        /// Timeout, and with 42 reports Unkown.
        /// </summary>
        private H5SDK.ErrorCode ToErrorCode(int _returnCode_)
        {
            var returnCode = H5SDK.ErrorCode.Unkown;
            if (_returnCode_ != 0)
            {
                switch (_returnCode_)
                {
                    case -3:
                        {
                            returnCode = H5SDK.ErrorCode.Timeout;
                            break;
                        }
                    case 1005:
                        {
                            returnCode = H5SDK.ErrorCode.Timeout;
                            break;
                        }
                    case 1010:
                        {
                            returnCode = H5SDK.ErrorCode.Unauthorized;
                            break;
                        }
                    case -1:
                        {
                            returnCode = H5SDK.ErrorCode.Disconnected;
                            break;
                        }
                }
            }
            else
            {
                returnCode = H5SDK.ErrorCode.Successed;
            }
            return returnCode;
        }
    }
}
