/*
 * Manages the native SDK's global lifecycle: it creates option, session and velocimetry wrappers,
 * sets paths and proxy, and starts or stops all created sessions together. Each session from
 * CreateSession is queued in a blocking collection; StartAllSessions walks that queue, and
 * StopAllSessions drains and disposes it. GetInstance returns an adapter only after SetInstance
 * has stored one, because the constructor does not register itself. Expected order: configure and
 * call CreateSession, then StartAllSessions, then StopAllSessions.
 */
using h5sdkCSharp;
using alnonex.h5.h5sdk;
using Alnonex.H5.SDK;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Versioning;
using System.Threading;
using QuoteSessions;
using Byte = System.Byte;
namespace Internal.Sdk
{
	internal class H5SdkAdapter : IH5SdkAdapter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public H5SdkAdapter()
		{
			this.sessions = new BlockingCollection<H5SessionAdapter>();
			this.Version = CPH5Interface.H5GetSdkVersion();
			// Automatic subscription is switched off in the native layer as soon as an adapter is
			// built.
			this.SetAutoSubscribe(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static H5SdkAdapter GetInstance()
		{
			return H5SdkAdapter.instance;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void SetInstance(H5SdkAdapter adapter)
		{
			H5SdkAdapter.instance = adapter;
		}

		public string Version
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int StartAllSessions(bool bidirectionalAuthen = false)
		{
			// Callback setup runs first and throws H5SessionException on a nonzero code, so no
			// session starts if it fails.
			this.InitializeCallbacks();
			foreach (H5SessionAdapter item in this.sessions)
			{
				item.StartSession();
				// A connect index above -1 is a pending choice: it is applied to the session and
				// then reset to -1, so it is not applied a second time.
				if (item.GetConnectIndex() > -1)
				{
					item.SwitchConnectIndex(item.GetConnectIndex());
					item.SetConnectIndex(-1);
				}
			}
			int num = CPH5Interface.H5StartAllSessions();
			if (num != 0)
			{
				// A native start failure returns -1 instead of a session count.
				return -1;
			}
			int count = this.sessions.Count;
			if (!bidirectionalAuthen)
			{
				foreach (H5SessionAdapter item2 in this.sessions)
				{
					int num2 = 0;
					// Each connecting session is polled up to 25 times at 200 ms, about 5 s per
					// session and one after another, so three slow sessions can delay the call by
					// about 15 s.
					while (item2.IsConnecting() && num2++ < 25)
					{
						Thread.Sleep(200);
					}
				}
				foreach (H5SessionAdapter item3 in this.sessions)
				{
					if (!item3.Logon)
					{
						// Sessions that are not logged on are subtracted, so 3 sessions with one
						// failed logon return 2. With bidirectional authentication the full count
						// is returned without waiting.
						count--;
					}
				}
			}
			return count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int StopAllSessions()
		{
			int result = CPH5Interface.H5StopAllSessions();
			// Native sessions are stopped before the wrappers are taken and disposed; the native
			// result is returned either way.
			while (this.sessions != null && this.sessions.Count > 0)
			{
				this.sessions.Take().Dispose();
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ISessionOptions CreateSessionOptions()
		{
			CH5SessionOptions cH5SessionOptions = CPH5Interface.H5CreateSessionOptions();
			ISessionOptions result;
			if (cH5SessionOptions != null)
			{
				result = new SessionOptionsAdapter(cH5SessionOptions);
			}
			else
			{
				result = null;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ISession CreateSession(ISessionOptions sessionOptions, int dataCollectDays, int prevDataCollectDays, string clientinfo_id_eny, string enyclient_type)
		{
			// sessionOptions must come from CreateSessionOptions. Any other ISessionOptions makes
			// the as cast null, and this call then throws NullReferenceException.
			CH5Session cH5Session = CPH5Interface.H5CreateSession((sessionOptions as SessionOptionsAdapter).GetNativeOptions());
			ISession result;
			if (cH5Session != null)
			{
				cH5Session.SetAppInfo(clientinfo_id_eny, enyclient_type);
				H5SessionAdapter session = new H5SessionAdapter(cH5Session, sessionOptions as SessionOptionsAdapter, dataCollectDays, prevDataCollectDays);
				// Adding the session to the queue is what lets StartAllSessions and
				// StopAllSessions reach it.
				this.sessions.Add(session);
				result = session;
			}
			else
			{
				result = null;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IVelocimetry CreateVelocimetry()
		{
			CH5Velocimetry velocimetry = CPH5Interface.H5CreateVelocimetry();
			IVelocimetry result;
			if (velocimetry != null)
			{
				result = new Velocimetry(velocimetry);
			}
			else
			{
				result = null;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetErrorMessage(int error_no)
		{
			return CPH5Interface.H5GetErrorStringByErrorNo(error_no);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeCallbacks()
		{
			int num = CPH5Interface.H5StartSetCallback();
			if (num != 0)
			{
				throw new H5SessionException(num, "设置回调前初始化之前回调队列失败！");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetH5DataPath(string path)
		{
			CPH5Interface.H5SetH5DataPath(path);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetH5LogPath(string path)
		{
			CPH5Interface.H5SetH5LogPath(path);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetH5SdkParamPath(string path)
		{
			CPH5Interface.H5SetSdkParamPath(path);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetH5SdkProxyOption(SDKProxyType proxy_type, string address, ushort port, string username, string password)
		{
			CPH5Interface.H5SetProxyOptions((int)proxy_type, address, port, username, password);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string LookupErrorMessage(int error_no)
		{
			return CPH5Interface.H5GetErrorStringByErrorNo(error_no);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetAutoSubscribe(bool aut_subscribe)
		{
			CPH5Interface.H5SetAutoSubscribe(aut_subscribe);
		}

		private static H5SdkAdapter instance;

		private BlockingCollection<H5SessionAdapter> sessions;
	}
}
