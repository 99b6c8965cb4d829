/*
 * Acts as the UI-facing service over the login manager, the trade API manager and the quote
 * service manager. It holds the current account and the account groups, and it stores callback
 * delegates for many kinds of trading and quote responses. It raises change notifications through
 * events whose add and remove use lock-free compare-exchange loops. Connection checks go to
 * ClientTradeApiMgr and HQServiceMgr, and login calls go to UserLoginMgr. A login response first
 * sets the global trade date and then reaches subscribers. A password change builds a temporary
 * user, initializes a trade API for it and runs the change on a background task.
 */
using Prironor.Api.CmdApi.Api;
using Prironor.Api.HQAPI.Services;
using Prironor.Api.TradeApi.Mgr;
using Prironor.Business.Core.Services.Detail;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.KLines;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;
using Prironor.Common.Config;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Prironor.Business.Core.Services
{
    public partial class ClientService
	{
		/// <summary>
		/// Shared instance returned by GetInstance; the constructor is private, so callers reach
		/// the service only through that accessor.
		/// </summary>
		private static ClientService instance;

		/// <summary>
		/// Public backing field for CurUserBase. SetCurUserBase stamps the trader ID and raises
		/// UserChangeNotify, but assigning this field directly does neither.
		/// </summary>
		public UserBase _CurUserBase;

		/// <summary>
		/// Backing delegate of UserChangeNotify, invoked by SetCurUserBase with the newly selected
		/// user.
		/// </summary>
		private Action<UserBase> userChangeNotifyDelegate;

		/// <summary>
		/// Backing delegate of GroupChangeNotify, invoked by SaveGroup once the groups have been
		/// written.
		/// </summary>
		private Action groupChangeNotifyDelegate;

		/// <summary>
		/// Replaced on every GetAllGroupUsers call with the groups freshly loaded for the main
		/// account.
		/// </summary>
		private List<GroupUser> groupUsers;

		/// <summary>
		/// Backing delegate of RspLoginNotify; HandleLoginResponse invokes it only after
		/// PBoxContext.TradeDate has been set.
		/// </summary>
		private Action<RspLogin> rspLoginDelegate;

		private Action<RspDictaterInfo> dictaterInfoCallback;

		private Action<RspHisTransfer> hisTransferCallback;

		private Action<RspHisOrder> hisOrderCallback;

		private Action<RspHisTrade> hisTradeCallback;

		private Action<RspFutuHisjourQry> futuHisjourQryCallback;

		private Action<string> billInfoTextCallback;

		private Action<RspBillInfoConfirm, UserBase> billInfoConfirmCallback;

		private Action<RspQryOrder> orderCallback;

		private Action<RspQryBusiness> qryBusinessDelegate;

		private Action<RspQryHold> qryHoldDelegate;

		private Action<List<RspStrategyHold>> strategyHoldDelegate;

		private Action<long> numberDelegate;

		private Action<RspEntrust> entrustDelegate;

		private object entrustLock;

		private Action<RspCheckAmount> checkAmountDelegate;

		private Action<RspWithdraw> withdrawDelegate;

		private Action<RspEntrust> entrustChangeNotice;

		private Action<PushFundTransfer> pushFundTransferDelegate;

		private Action<RspFutuQryFund, UserBase> futuQryFundDelegate;

		private Action<RspFutuQryFund, UserBase> futuMainAccountFundNotice;

		private Action<RspSecuQryFund, UserBase> secuQryFundDelegate;

		private Action<SpeedRspQryTradingAccountField, UserBase> soptFundNotice;

		private Action<UserBase, RspClientBankacctQry, bool> clientBankacctQryDelegate;

		private Action<RspamtQry> amountQryHandler;

		private Action<RspBanktransferQry> banktransferQryHandler;

		private Action<RspBankTransfer> BankTransferHandler;

		private Action<RspjourQry> jourQryHandler;

		private Action<RspFundDrawer> FundDrawerHandler;

		private Action<RspMultiCenterFundTransField> MultiCenterFundTransHandler;

		private Action<RspFundTransField> FundTransHandler;

		private Action<RspOptFundQry, UserBase> optFundQryDelegate;

		private Action<RspClientPwdMod> clientPwdModDelegate;

		private Action<RspHisFundStockAllQry> HisFundStockAllQryHandler;

		private Action<RspHisDeliver> HisDeliverHandler;

		private Action<RspHisEntrust, UserBase> hisEntrustDelegate;

		private Action<RspHisRealtime, UserBase> hisRealtimeDelegate;

		private Action<RspCFMMCTradingAccountKeyQry> CfmmcTradingAccountKeyQryHandler;

		private bool isReady;

		private Action<bool> ReconnectHandler;

		/// <summary>
		/// Public delegate field rather than an event, so any holder of the service can overwrite
		/// or invoke it directly.
		/// </summary>
		public Action<RspFutuAccountFares> QuoteCommissionReceived;

		private Action<CodeInfoInit> codeInfoInitDelegate;

		private Action<RspExchangeStatus> exchangeStatusDelegate;

		private Action<ConnectStatus> connectStatusDelegate;

		private Action<UserBase> dataInitedNotify;

		private Action<RspQryOrder> orderNotify;

		private Action<RspQryBusiness> fillNotify;

		private Action<RspExpireSerialQry, bool, bool> expireSerialQryDelegate;

		private Action<RspOptOffsetSerialQry> optOffsetSerialQryDelegate;

		private Action<RspExerciseOrderInsertField> ExerciseOrderInsertHandler;

		private Action<RspExerciseOrderActionField> ExerciseOrderActionHandler;

		private Action<RspQryPositionCombineDetailField> PositionCombineDetailHandler;

		private Action<RspQueryExerciseVolumeField> QueryExerciseVolumeHandler;

		private Action<RspCombActionInsertField> CombActionInsertHandler;

		private Action<RspQryCombActionField> QryCombActionHandler;

		private Action<RspQryCombVolumeField> QryCombVolumeHandler;

		private Action<RspCombActionField> CombActionHandler;

		private Action<RspQryLockVolumeField> qryLockVolumeDelegate;

		private Action<RspLockInsertField> lockInsertDelegate;

		private Action<RspQryLockField> qryLockDelegate;

		private Action<RspQryLockField> lockNotifyDelegate;

		private Action<RspQryExerciseAssignField> exerciseAssignHandlers;

		private Action<RspQryCoveredShortField> coveredShortHandlers;

		/// <summary>
		/// Quote subscribers keyed by snapshot object. The dictionary is concurrent, but each value
		/// is a plain List.
		/// </summary>
		private ConcurrentDictionary<RspQryHQSnapshot, List<QuoteSubscriber>> snapshotSubscribers;

		/// <summary>
		/// Quote subscribers keyed by code string, created alongside snapshotSubscribers in the
		/// constructor.
		/// </summary>
		private ConcurrentDictionary<string, List<QuoteSubscriber>> codeSubscribers;

		private object subscribeLock;

		private Action<RspQryHQSnapshot, bool> hqSnapshotDelegate;

		private Action<ReqKLineField, Action<List<KLineData>>> kLineReqDelegate;

		private Action<UserCombContractModel, ConcurrentDictionary<string, List<KLineData>>, Action<List<KLineData>>> calcUserCombKLinesHandlers;

		private Action<ReqTrendField, Action<List<TrendData>>> trendH5Handlers;

		private Action<UserCombContractModel, ConcurrentDictionary<string, List<TrendData>>, Action<List<TrendData>>> calcUserCombTrendsHandlers;

		private TraderInfo currentTrader;

		private Action<TraderInfo> traderInfoDelegate;

		public ClientCmdApi clientCmdApi;

		private Action<RspSwapAction> SwapActionHandler;

		private Action<RspSwapQry> SwapQryHandler;

		private Action<RspSwapCancel> SwapCancelHandler;

		private Action<TradeCmd, int, bool> tradeCmdChangedHandler;

		private Action<RspActionTradeCmdFeild> ActionTradeCmdHandler;

		private Action<RspCmdStatusActionField> CmdStatusActionHandler;

		private Action<TradeCmd> TradeCmdHandler;

		private Action<TradeCmdOrder> TradeCmdOrderHandler;

		private Action<TradeCmd> rtnCmdHandler;

		private Action<TradeCmdOrder> rtnCmdOrderHandler;

		private Action<ConnectStatus> cmdConnectedHandler;

		private Action<RspClientNotice> clientNoticeDelegate;

		private Action<RspClientNotice> clientNoticeAltDelegate;

		private Action<RspQryCombActionInstrumentField> combActionInstrumentDelegate;

		private Action<RspOptOffsetSet> OptOffsetSetHandler;

		private Action<RspOptOffsetAction> OptOffsetActionHandler;

		private Action<RspOptOffsetResultQry> OptOffsetResultQryHandler;

		private Action<RspOptOffsetSerialQry> OptOffsetSerialQryHandler;

		private Action<RspQryQuoteField> quoteFieldHandler;

		private Action<PushQuoteField> pushQuoteDelegate;

		private Action<RspQuoteAction> QuoteActionHandler;

		private Action<RspQuoteInsert> QuoteInsertHandler;

		private Action<RspRiskWarnningInfo, bool> riskWarnningDelegate;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static ClientService GetInstance()
		{
			// May be called from any thread; it only reads the static field.
			return instance;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private ClientService()
		{
			// Lock objects and subscriber dictionaries are created here, so they are never null on
			// a constructed instance.
			this.entrustLock = new object();
			this.snapshotSubscribers = new ConcurrentDictionary<RspQryHQSnapshot, List<QuoteSubscriber>>();
			this.codeSubscribers = new ConcurrentDictionary<string, List<QuoteSubscriber>>();
			this.subscribeLock = new object();
			// Removing the handler before adding it leaves at most one ScheduleQuoteRequery
			// registration from this instance on QuoteBreakRecovered. Each recovered quote break
			// then calls ScheduleQuoteRequery with the sender and a string.
			HQServiceMgr.GetInstance().QuoteBreakRecovered -= new Action<object, string>(this.ScheduleQuoteRequery);
			HQServiceMgr.GetInstance().QuoteBreakRecovered += new Action<object, string>(this.ScheduleQuoteRequery);
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ApiStatus GetApiConnectStatus(UserBase user)
		{
			// A user with no trade API registered counts as Disconnected. Otherwise the API's own
			// status is returned, and the API is looked up a second time to read it.
			if (ClientTradeApiMgr.GetIntance().TradeApi(user) != null)
			{
				return ClientTradeApiMgr.GetIntance().TradeApi(user).GetConnectStatus();
			}
			return ApiStatus.Disconnected;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool GetHQApiStatus(UserBase user)
		{
			// Reports only whether a quote API exists for the user's BusiType, not whether it is
			// connected; a null user throws when BusiType is read.
			if (HQServiceMgr.GetInstance().GetQuoteApiNullrable(user.BusiType) != null)
			{
				return true;
			}
			return false;
		}

		public string CurOperatorNo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				// Read from the login manager on every access, so it follows whatever operator
				// that manager currently holds.
				return UserLoginMgr.GetInstance().MainOperatorNo;
			}
		}

		public IUserMgrBase CurUserMgrBase
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return UserLoginMgr.GetInstance();
			}
		}

		/// <summary>
		/// Read-only; change it through SetCurUserBase so the trader ID and the notification stay
		/// consistent.
		/// </summary>
		public UserBase CurUserBase
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this._CurUserBase;
			}
		}

		public event Action<UserBase> UserChangeNotify
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			add
			{
				// Lock-free subscribe: read the current delegate, combine it with the new handler
				// and swap only if the field still holds what was read. For example, if thread A
				// reads null and thread B subscribes first, A's CompareExchange returns B's
				// delegate, which differs from null, so A loops and combines onto B's handler
				// instead of dropping it.
				Action<UserBase> action = this.userChangeNotifyDelegate;
				Action<UserBase> action2;
				do
				{
					action2 = action;
					Action<UserBase> value2 = (Action<UserBase>)Delegate.Combine(action2, value);
					action = Interlocked.CompareExchange<Action<UserBase>>(ref this.userChangeNotifyDelegate, value2, action2);
				}
				while (action != action2);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			remove
			{
				// Same retry loop as add, but using Delegate.Remove, so a concurrent add or remove
				// is never overwritten.
				Action<UserBase> action = this.userChangeNotifyDelegate;
				Action<UserBase> action2;
				do
				{
					action2 = action;
					Action<UserBase> value2 = (Action<UserBase>)Delegate.Remove(action2, value);
					action = Interlocked.CompareExchange<Action<UserBase>>(ref this.userChangeNotifyDelegate, value2, action2);
				}
				while (action != action2);
			}
		}

		public event Action GroupChangeNotify
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			add
			{
				// Same compare-exchange pattern as UserChangeNotify, applied to the parameterless
				// group-change delegate.
				Action action = this.groupChangeNotifyDelegate;
				Action action2;
				do
				{
					action2 = action;
					Action value2 = (Action)Delegate.Combine(action2, value);
					action = Interlocked.CompareExchange<Action>(ref this.groupChangeNotifyDelegate, value2, action2);
				}
				while (action != action2);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			remove
			{
				Action action = this.groupChangeNotifyDelegate;
				Action action2;
				do
				{
					action2 = action;
					Action value2 = (Action)Delegate.Remove(action2, value);
					action = Interlocked.CompareExchange<Action>(ref this.groupChangeNotifyDelegate, value2, action2);
				}
				while (action != action2);
			}
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetCurUserBase(UserBase user)
		{
			// With a trader set, the call is skipped only when the user is unchanged and already
			// carries that trader's ID. For example, the same user with trader T1 while T2 is now
			// current passes through, gets T2 and fires the notification. Without a trader,
			// comparing the user alone decides.
			if (this.TraderInfo != null)
			{
				if (this._CurUserBase == user && user.TraderID == this.TraderInfo?.TraderID)
				{
					return;
				}
			}
			else if (this._CurUserBase == user)
			{
				return;
			}
			// TraderID is overwritten on the passed user itself, and it becomes null when no
			// trader is set.
			user.TraderID = this.TraderInfo?.TraderID;
			this._CurUserBase = user;
			this.userChangeNotifyDelegate?.Invoke(user);
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public List<GroupUser> GetAllGroupUsers()
		{
			// Reloads the groups from configuration for the main account on every call, so earlier
			// edits to groupUsers are discarded.
			this.groupUsers = GroupConfig.Load(this.CurUserMgrBase.MainAccountID);
			// Declared outside the group loop, so it collects unresolved members from every group
			// processed so far, and each later group is also asked to remove them.
			List<GroupUserBase> list = new List<GroupUserBase>();
			using (List<GroupUser>.Enumerator enumerator = this.groupUsers.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ClientService.GroupLoadContext context = new ClientService.GroupLoadContext();
					context.group = enumerator.Current;
					using (IEnumerator<GroupUserBase> enumerator2 = context.group.Users.GetEnumerator())
					{
						while (enumerator2.MoveNext())
						{
							GroupUserBase userBase = enumerator2.Current;
							// Resolves each stored member by account string to a live user;
							// members with no matching user are queued for removal.
							UserBase userBaseByStrAcount = this.GetUserBaseByStrAcount(userBase.AccountID, "", '\0');
							if (userBaseByStrAcount != null)
							{
								userBase.User = userBaseByStrAcount;
							}
							else
							{
								list.Add(userBase);
							}
						}
					}
					// Removal runs after the inner enumeration finishes, so the Users collection
					// is not changed while it is being enumerated.
					foreach (GroupUserBase item in list)
					{
						context.group.Users.Remove(item);
					}
					// AllUserBase lists every user, while RestUserBase keeps only the users for
					// which the context's IsNotInGroup returns true. GetAllUsers is called once
					// for each list.
					context.group.AllUserBase = new ObservableCollection<UserBase>(this.GetAllUsers());
					context.group.RestUserBase = new ObservableCollection<UserBase>(this.GetAllUsers().Where(new Func<UserBase, bool>(context.IsNotInGroup)));
				}
			}
			return this.groupUsers;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SaveGroup(List<GroupUser> bindGroupUsers)
		{
			// The cached groupUsers is not updated here; the next GetAllGroupUsers call reloads
			// what was saved.
			GroupConfig.Save(this.CurUserMgrBase.MainAccountID, bindGroupUsers);
			this.groupChangeNotifyDelegate?.Invoke();
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Login(ReqLoginField req)
		{
			// Pure pass-through; login results come back through HandleLoginResponse and
			// RspLoginNotify.
			UserLoginMgr.GetInstance().Login(req);
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Login(List<ReqLoginField> reqs)
		{
			// Batch form of the single login, also forwarded unchanged.
			UserLoginMgr.GetInstance().Login(reqs);
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public UserBase ConnectAndChangePwd(ReqClientPwdMod req, ServerConfig DefaultSystem)
		{
			// Builds a temporary, offline user from the request and the server config, initializes
			// a trade API for it and starts the password change in the background. It returns that
			// user immediately, before the change completes; ReleaseApi takes such a user to free
			// its API.
			ClientService.ChangePwdContext context = new ClientService.ChangePwdContext();
			context.Owner = this;
			context.req = req;
			// The encrypted text replaces the request password only when encryption yields a
			// non-empty string; otherwise the original value is kept.
			string text = Prironor.Common.Extend.Util.Encrypt(context.req.Password);
			if (!string.IsNullOrEmpty(text))
			{
				context.req.Password = text;
			}
			context.tuser = null;
			context.tuser = new UserBase();
			// OperatorNo, AccountID and ServerMapKey all take the fund account, so the temporary
			// user is keyed by that value.
			context.tuser.OperatorNo = context.req.FundAccount;
			context.tuser.AccountID = context.req.FundAccount;
			context.tuser.OpEntrustWay = ServerConfigEx.GetEntrustType(DefaultSystem);
			context.tuser.Password = context.req.Password;
			context.tuser.PasswordType = context.req.PasswordType;
			context.tuser.ServerMapKey = context.req.FundAccount;
			context.tuser.ServerKey = DefaultSystem.ServerKey;
			context.tuser.Stauts = UserStatus.Offline;
			context.tuser.BrokerID = DefaultSystem.BrokerID;
			context.tuser.ServiceConfigIP = DefaultSystem.IP;
			context.tuser.SysType = DefaultSystem.SysType;
			context.tuser.SysAction = DefaultSystem.SysAction;
			context.tuser.IsTradeCalc = DefaultSystem.TradeCalc;
			// BusiType is derived from SysType, so both fields describe the same server system.
			context.tuser.BusiType = ExTool.SystemType2BusiType(DefaultSystem.SysType);
			// Init runs before the TradeApi lookup, so context.api is fetched for the user just
			// registered.
			ClientTradeApiMgr.GetIntance().Init(context.tuser, DefaultSystem);
			context.api = ClientTradeApiMgr.GetIntance().TradeApi(context.tuser);
			// Started without awaiting; any failure inside Execute does not reach this method's
			// caller.
			Task.Factory.StartNew(new Action(context.Execute));
			return context.tuser;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void ReleaseApi(UserBase tuser)
		{
			// A null user is ignored rather than passed to the manager.
			if (tuser != null)
			{
				ClientTradeApiMgr.GetIntance().ReleaseApi(tuser);
			}
		}

		public event Action<RspLogin> RspLoginNotify
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			add
			{
				Action<RspLogin> action = this.rspLoginDelegate;
				Action<RspLogin> action2;
				do
				{
					action2 = action;
					Action<RspLogin> value2 = (Action<RspLogin>)Delegate.Combine(action2, value);
					action = Interlocked.CompareExchange<Action<RspLogin>>(ref this.rspLoginDelegate, value2, action2);
				}
				while (action != action2);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			remove
			{
				Action<RspLogin> action = this.rspLoginDelegate;
				Action<RspLogin> action2;
				do
				{
					action2 = action;
					Action<RspLogin> value2 = (Action<RspLogin>)Delegate.Remove(action2, value);
					action = Interlocked.CompareExchange<Action<RspLogin>>(ref this.rspLoginDelegate, value2, action2);
				}
				while (action != action2);
			}
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal void HandleLoginResponse(RspLogin CfmLotRsp)
		{
			// A non-zero InitDate from the server becomes the global trade date.
			if (CfmLotRsp.InitDate != 0)
			{
				PBoxContext.TradeDate = CfmLotRsp.InitDate;
			}
			else
			{
				NLogger.LogBusiWarn(ResourceUtility.LoadString("RspLoginInitDataIsZero"), "Exception");
				// Falls back to today's local date formatted yyyyMMdd, for example a day written
				// as eight digits becomes that eight-digit integer, after logging a warning.
				PBoxContext.TradeDate = Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd"));
			}
			// Subscribers run after TradeDate is set, so they already see the updated date.
			this.rspLoginDelegate?.Invoke(CfmLotRsp);
		}
    }
}
