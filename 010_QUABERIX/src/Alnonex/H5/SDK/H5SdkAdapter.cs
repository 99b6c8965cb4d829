/*
 * Keeps every session created through the native SDK in one collection and drives them as a group.
 * StartAllSessions opens native callback setup, starts each recorded session and applies its
 * pending first connection switch, then starts all native sessions at once and, unless
 * asynchronous, waits for them and counts those logged on. StopAllSessions calls the native stop,
 * then takes and disposes every recorded session, so sessions must be created again before the
 * next start. Other members forward paths, proxy options and error lookups to the native
 * interface.
 */
using System;
using System.Collections.Concurrent;
using h5sdkCSharp;
using System.Threading;

namespace Alnonex.H5.SDK
{
    internal class H5SdkAdapter : IH5SdkAdapter
    {
        private BlockingCollection<Session> _sessions = new BlockingCollection<Session>();

        public H5SdkAdapter()
        {
            Version = CPH5Interface.H5GetSdkVersion();
        }

        public static H5SdkAdapter Instance { get; set; }

        public string Version { get; private set; }

        // 返回成功启动的会话个数
        public int StartAllSessions(bool isAsync = false)
        {
            // Throws H5SessionException if native callback setup cannot begin, before any session
            // is started.
            InitCommCore();

            foreach (var session in _sessions)
            {
                session.Start();

                if (session.FirstSwitchIndex > -1)
                {
                    session.SwitchConnectIndex(session.FirstSwitchIndex);
                    
                    // Reset to -1 so the switch is applied only on the first start of this
                    // session.
                    session.FirstSwitchIndex = -1;
                }
            }

            int ret = CPH5Interface.H5StartAllSessions();
            if (ret != 0)
            {
                // A native start failure returns -1 without waiting or counting logons.
                return -1;
            }

            // Starts from the number of recorded sessions and, in async mode, is returned
            // unchecked; for example, with 3 sessions and one not logged on after waiting, the
            // result is 2.
            int successedCount = _sessions.Count;
            if (!isAsync)
            {
                foreach (var session in _sessions)
                {
                    int busyCount = 0;
                    // Polls at most 25 times with 200 ms sleeps, about 5 seconds per busy session,
                    // so the total wait grows with the number of sessions.
                    while (session.IsBusy && busyCount++ < 25)
                    {
                        Thread.Sleep(200);
                    }
                }

                foreach (var session in _sessions)
                {
                    if (!session.Logon)
                        successedCount--;
                }
            }
            
            return successedCount;
        }

        public int StopAllSessions()
        {
            int ret =  CPH5Interface.H5StopAllSessions();
            // Sessions are drained and disposed whatever the native stop returned.
            while (_sessions != null && _sessions.Count > 0)
            {
                Session session = _sessions.Take();
                session.Dispose();
            }
            return ret;
        }

        public ISessionOptions CreateSessionOptions()
        {
            CH5SessionOptions mgrSessionOptions = CPH5Interface.H5CreateSessionOptions();
            return (null != mgrSessionOptions) ? new SessionOptions(mgrSessionOptions) : null;
        }

        public ISession CreateSession(ISessionOptions sessionOptions, int customerTimerOut, int waitTime, string appKey, string appSecret)
        {
            // sessionOptions must be a SessionOptions from CreateSessionOptions; with any other
            // implementation, or null, the cast yields null and a NullReferenceException is
            // thrown.
            CH5Session mgrSession = CPH5Interface.H5CreateSession((sessionOptions as SessionOptions).MgrSessionOptions);
            if (null != mgrSession)
            {
                mgrSession.SetAppInfo(appKey, appSecret);
                Session session = new Session(mgrSession, sessionOptions as SessionOptions, customerTimerOut, waitTime);
                _sessions.Add(session);
                return session;
            }

            return null;
        }

        public IVelocimetry CreateVelocimetry()
        {
            CH5Velocimetry mgrVelocimetry = CPH5Interface.H5CreateVelocimetry();
            return (null != mgrVelocimetry) ? new Velocimetry(mgrVelocimetry) : null;
        }

        // 根据错误码返回错误信息字符串
        public string GetErrorStringByErrorNo(int errorNo)
        {
            return CPH5Interface.H5GetErrorStringByErrorNo(errorNo);
        }

        private void InitCommCore()
        {
            int ret = CPH5Interface.H5StartSetCallback();
            
            if (ret != 0)
            {
                throw new H5SessionException(ret, "开始设置所有会话的回调接口失败");
            }
        }

        public void SetH5DataPath(string path)
        {
            CPH5Interface.H5SetH5DataPath(path);
        }

        public void SetH5LogPath(string path)
        {
            CPH5Interface.H5SetH5LogPath(path);
        }

        public void SetH5SdkParamPath(string path)
        {
            CPH5Interface.H5SetSdkParamPath(path);
        }

        public void SetH5SdkProxyOption(SDKProxyType type, string ip, ushort port, string username, string password)
        {
            CPH5Interface.H5SetProxyOptions((int)type, ip, port, username, password);
        }

        internal static string GetErrorString(int errorNo)
        {
            return CPH5Interface.H5GetErrorStringByErrorNo(errorNo); 
        }
    }
}
