/*
 * Wraps the native H5 SDK behind IH5SdkAdapter by creating option, session and velocimetry
 * wrappers, and tracks every created session in a shared collection. StartAllSessions registers
 * callbacks and applies any pending connect index for each session. It then starts the native
 * sessions and can poll until connecting ends, counting the sessions that logged on.
 * StopAllSessions stops the native sessions, then removes and disposes each tracked session. The
 * path, proxy and error-text methods pass straight through to the native interface.
 */
using Alnonex.H5.SDK;
using h5sdkCSharp;
using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Threading;

namespace H5SdkWrapper
{
    internal class SdkAdapter : IH5SdkAdapter
    {
        /// <summary>
        /// CreateSession adds to this collection, StopAllSessions drains it, and StartAllSessions
        /// only iterates it.
        /// </summary>
        private BlockingCollection<SdkSession> sessions=(new BlockingCollection<SdkSession>());
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private static SdkAdapter instance;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string version;
		/// <summary>
		/// Reads the SDK version and turns auto-subscribe off before any session is created.
		/// </summary>
		public SdkAdapter()
		{
			Version = CPH5Interface.H5GetSdkVersion();
			SetAutoSubscribe(false);
		}

		/// <summary>
		/// The constructor does not assign instance, so this stays null until a caller sets it.
		/// </summary>
		public static SdkAdapter Instance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return instance;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				instance = value;
			}
		}

		public string Version
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return version;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				version = value;
			}
		}

		public int StartAllSessions(bool noWait = false) 
		{
			StartSetCallback();
			foreach (SdkSession item in sessions)
			{
				item.PrepareStart();
				// A value of -1 means no pending index. The index is applied once and then reset,
				// so a later start does not switch again.
				if (item.GetPendingConnectIndex() > -1)
				{
					item.SwitchConnectIndex(item.GetPendingConnectIndex());
					item.SetPendingConnectIndex(-1);
				}
			}
			int num = CPH5Interface.H5StartAllSessions();
			// Any nonzero native result returns -1 before any waiting or counting.
			if (num != 0)
			{
				return -1;
			}
			int result = sessions.Count;
			if (!noWait)
			{
				foreach (SdkSession item2 in sessions)
				{
					int i = 0;
					// Polls up to 25 times at 200 ms intervals, about 5 seconds, while the session
					// reports connecting. For example, three sessions that stay connecting can
					// wait about 15 seconds in total.
					for (; item2.IsConnecting() && i++ < 25; Thread.Sleep(200))
					{
					}
				}
				// The result starts at the session count and drops by one for each session not
				// logged on, so 4 sessions with 1 failed logon return 3. With noWait, the raw
				// count is returned.
				foreach (SdkSession item3 in sessions)
				{
					if (!item3.Logon)
					{
						result--;
					}
				}
			}
			return result;
		}

		public int StopAllSessions() 
		{
			int result = CPH5Interface.H5StopAllSessions();
			// Take removes each session, so the collection is empty afterwards. The method returns
			// the native stop code, not a count.
			while (sessions != null && sessions.Count > 0)
			{
				SdkSession session = sessions.Take();
				session.Dispose();
			}
			return result;
		}

		public ISessionOptions CreateSessionOptions()
		{
			CH5SessionOptions cH5SessionOptions = CPH5Interface.H5CreateSessionOptions();
			if (cH5SessionOptions != null)
			{
				return new SessionOptionsWrapper(cH5SessionOptions);
			}
			return null;
		}

		public ISession CreateSession(ISessionOptions options, int sessionIndex, int connectIndex, string appKey, string appSecret)
		{
			// The options must be a SessionOptionsWrapper, because any other type makes the as
			// cast yield null and the call throw a NullReferenceException.
			CH5Session cH5Session = CPH5Interface.H5CreateSession((options as SessionOptionsWrapper).GetNativeOptions());
			if (cH5Session != null)
			{
				cH5Session.SetAppInfo(appKey, appSecret);
				SdkSession session = new SdkSession(cH5Session, options as SessionOptionsWrapper, sessionIndex, connectIndex);
				sessions.Add(session);
				return session;
			}
			return null;
		}

		public IVelocimetry CreateVelocimetry()
		{
			CH5Velocimetry cH5Velocimetry = CPH5Interface.H5CreateVelocimetry();
			if (cH5Velocimetry != null)
			{
				return new Velocimetry(cH5Velocimetry);
			}
			return null;
		}

		public string GetErrorString(int errorNo)
		{
			return CPH5Interface.H5GetErrorStringByErrorNo(errorNo);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void StartSetCallback()
		{
			int num = CPH5Interface.H5StartSetCallback();
			if (num != 0)
			{
				// A nonzero code from callback registration is raised as an H5SessionException
				// that carries that code.
				throw new H5SessionException(num, StringDecryptor.GetString(20));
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

		public void SetH5SdkProxyOption(SDKProxyType proxyType, string host, ushort port, string user, string password)
		{
			CPH5Interface.H5SetProxyOptions((int)proxyType, host, port, user, password);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetErrorText(int errorNo)
		{
			return CPH5Interface.H5GetErrorStringByErrorNo(errorNo);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetAutoSubscribe(bool enabled)
		{
			CPH5Interface.H5SetAutoSubscribe(enabled);
		}
	}
}
