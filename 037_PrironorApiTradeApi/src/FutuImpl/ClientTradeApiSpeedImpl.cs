/*
 * Adapts the generic trade-client contract onto TALBERIATradeApi. Each request method reserves an
 * id from the shared DelegateContainer and stores the caller's callback under that id as a string
 * key. It then fills a TALBERIA request field from the caller's request and passes the field and
 * id to the api. Responses come back through SpeedTradeSpi, which was built with the same
 * container and so can find the stored callback. Connection changes reported by the spi set
 * IsConnected, release connectedEvent and are forwarded as ConnectStatus events. Order, trade,
 * exercise, lock, combination and notice pushes are relayed to the handlers stored by Subscribe
 * and SubscribeEx.
 */
namespace Prironor.Api.TradeApi.FutuImpl {
	using Api;
	using Common;
	using Common.Extend;
	using DataModel.Common;
	using DataModel.Rsponse;
	using DataModel.Request;
	using Extend;
	using OBVITIX;
	using System.Threading;
	using DataModel.Hq.Rsponse;
	using System;
	using System.Runtime.CompilerServices;
	using System.Threading.Tasks;
	using Log;

	public class ClientTradeApiSpeedImpl : ClientTradeApi {
		/// <summary>
		/// Native handle, rebuilt by Init and set to null by Release. Except for ReqAuthenticate
		/// and ReqLogin, the request methods call it with plain member access, so Init must have
		/// run first.
		/// </summary>
		TALBERIATradeApi api;
		/// <summary>
		/// Shared with the spi. Callbacks are keyed by DlgId.ToString(), so every request key comes
		/// from GetDlgID.
		/// </summary>
		readonly DelegateContainer dlgContainer;
		/// <summary>
		/// Set by OnFrontConnected and waited on for up to 5000 ms by ReqAuthenticate and ReqLogin.
		/// As an AutoResetEvent, one Set releases a single waiter, or stays signalled until one
		/// WaitOne consumes it.
		/// </summary>
		readonly AutoResetEvent connectedEvent;
		/// <summary>
		/// True only between OnFrontConnected and the next OnFrontDisconnected or Release; it is
		/// the sole input to GetConnectStatus.
		/// </summary>
		internal bool IsConnected = false;
		readonly ServerConfig config;
		SpeedTradeSpi spi;
		/// <summary>
		/// Reason code and api message from the latest disconnect, kept so ReqAuthenticate can put
		/// them in its failure text.
		/// </summary>
		int _errNo;
		string _errMsg;
		/// <summary>
		/// Backing delegates for the public OnConnected and OnDisconnected events, invoked from the
		/// spi connection handlers.
		/// </summary>
		Action<ConnectStatus> OnConnected2;
		Action<ConnectStatus> OnDisConnected2;
		/// <summary>
		/// Single handlers that Subscribe overwrites; passing null to it stops that stream.
		/// </summary>
		Action<PushOrderRtn> OrderRtn2;
		Action<PushTradeRtn> TradeRtn2;
		Action<RspExchangeStatus> exchangeStatusRtn2;
		/// <summary>
		/// Handlers that SubscribeEx overwrites, fed by the exercise, combination and lock relays
		/// below.
		/// </summary>
		Action<RspExpireSerialQry> ExerciseRtn3;
		Action<RspCombActionField> CombActionField;
		Action<RspQryLockField> LockRtn3;
		Action<RspClientNotice> NoticeRtn2;
		/// <summary>
		/// The spi is created and wired here, before any api exists, because Init registers this
		/// same spi instance each time it builds a new api.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ClientTradeApiSpeedImpl(UserBase user, ServerConfig config) {
			// The container must exist before the spi, which receives it so responses can be
			// matched to the callbacks registered here.
			dlgContainer = new DelegateContainer();
			this.User = user;
			this.config = config;
			spi = new SpeedTradeSpi(dlgContainer, this.User);
			spi.OnTradeFrontConnected += OnFrontConnected;
			spi.OnTradeFrontDisconnected += OnFrontDisconnected;

			spi.OrderRtn += OnOrderReceived;
			spi.TradeRtn += OnTradeReceived;
			spi.ExerciseRtn += OnExerciseReceived;
			spi.LockRtn += OnLockReceived;
			spi.CombRtn += OnCombReceived;
			spi.NoticeRtn += OnNoticeReceived;

			// Starts unsignalled, so the first waiter blocks until a connect or its timeout.
			connectedEvent = new AutoResetEvent(false);
		}
		/// <summary>
		/// 初始化API
		/// </summary>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int Init() {
			// Any previous api is released before a new one is made, so calling Init again tears
			// down the old connection and builds a fresh one.
			api?.ReleaseApi();
			api = null;
			// The api name embeds the calling thread's managed id, so Init called from different
			// threads gives different names.
			api = new TALBERIATradeApi($"HS/Trade/{Thread.CurrentThread.ManagedThreadId}");
			// The spi and the front address are registered before api.Init, so connection
			// callbacks have a target from the start.
			api.RegisterSpi(spi);
			api.RegisterFront("speedtcp://" + config.IP);
			// Absent VersionInfo, Token, AppID or AuthCode parameters are passed as empty strings.
			// The license file path is passed as configured.
			var returnvalue = api.Init(config.LicenseFile, config.GetParams("VersionInfo") ?? "", config.GetParams("Token") ?? "", config.GetParams("AppID") ?? "", config.GetParams("AuthCode") ?? "");
			// A nonzero result is only logged together with the api's error text. The method
			// returns 0 either way, so callers learn the outcome from OnConnected or
			// OnDisconnected.
			if (returnvalue != 0) {
				string errorMsg = $"exec Init = {returnvalue}:{api.GetApiErrorMsg(returnvalue)}";
				NLogger.LogSysInfo($"Init {errorMsg}", nameof(ClientTradeApiSpeedImpl));
			}
			return 0;
		}
		/// <summary>
		/// 释放资源
		/// </summary>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int Release() {
			// The flag is cleared here directly, and no OnDisconnected event is raised by Release
			// itself.
			api?.ReleaseApi();
			api = null;
			IsConnected = false;
			return 0;
		}
		/// <summary>
		/// 获取API连接状态
		/// </summary>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override ApiStatus GetConnectStatus() {
			// The status comes only from the IsConnected flag and makes no query to the api.
			if (!IsConnected)
				return ApiStatus.Disconnected;
			return ApiStatus.Connected;
		}
		/// <summary>
		/// The public events only add and remove on the private delegates, so the spi handlers can
		/// invoke them.
		/// </summary>
		public override event Action<ConnectStatus> OnConnected { add => OnConnected2 += value; remove => OnConnected2 -= value; }
		public override event Action<ConnectStatus> OnDisconnected { add => OnDisConnected2 += value; remove => OnDisConnected2 -= value; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFrontConnected() {
			NLogger.LogSysInfo("OnFrontConnected", nameof(ClientTradeApiSpeedImpl));
			IsConnected = true;
			this.connectedEvent.Set();

			// The status carries this instance and the user, so a subscriber shared by several
			// clients can tell which one connected.
			OnConnected2?.Invoke(new ConnectStatus() {
				api = this,
				User = this.User,
				ApiStatus = ApiStatus.Connected,
				SysEffect = ConstDefine.SystemEffect.Trade,
			});
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFrontDisconnected(int nReason) {
			_errNo = nReason;
			_errMsg = api.GetApiErrorMsg(nReason);
			string errorMsg = $"OnFrontDisconnected:{_errNo}:{_errMsg}";
			NLogger.LogSysInfo(errorMsg, nameof(ClientTradeApiSpeedImpl));
			IsConnected = false;
			OnDisConnected2?.Invoke(new ConnectStatus() {
				api = this,
				User = this.User,
				ApiStatus = ApiStatus.Disconnected,
				SysEffect = ConstDefine.SystemEffect.Trade,
				Message = errorMsg,
			});
		}
		#region Req
		/// <summary>
		/// 客户认证请求
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqAuthenticate(ReqAuthenticateField req, Action<RspAuthenticateField, bool> callback) {
			// The work runs on a Task so the caller gets 0 at once; every outcome is reported
			// through the callback, or not at all.
			Task.Factory.StartNew(() => {
				// When not connected, the task waits at most 5000 ms for the connect signal, then
				// continues whether or not it arrived.
				if (!IsConnected)
					connectedEvent.WaitOne(5000);

				// Pre-filled from the user and config so both failure paths below can return it.
				// Note that these AppID and AuthCode values are config properties, while the
				// request field uses GetParams.
				RspAuthenticateField rsp = new RspAuthenticateField() {
					RequestID = req.RequestID,
					AccountID = User.AccountID,
					AppID = config.AppID,
					AuthCode = config.AuthCode,
				};

				// Still disconnected after the wait: ErrorNo -2, the last flag true, and nothing
				// is sent. With _errNo 0 and no prior disconnect, _errMsg is null and the text
				// becomes "连接失败[0:]".
				if (!IsConnected) {
					rsp.ErrorNo = -2;
					if (_errNo > 0) {
						rsp.ErrorInfo = "连接失败";
					}
					else {
						rsp.ErrorInfo = $"连接失败[{_errNo}:{_errMsg}]";
					}
					callback?.Invoke(rsp, true);
					return;
				}

				// The callback is registered before the send so a fast response can already find
				// it under DlgId.
				int DlgId = dlgContainer.GetDlgID();
				dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));

				TALBERIAReqAuthenticateField field = new TALBERIAReqAuthenticateField();
				field.AccountID = User.AccountID;
				// The stored password is decrypted only at the moment the field is built.
				field.Password = User.Password.Decrypt();
				field.AppID = config.GetParams("AppID");
				field.AuthCode = config.GetParams("AuthCode");
				// The null-conditional yields null when api is null, for example after Release. In
				// that case only a debug line is logged and the callback is never invoked.
				int? loginResult = api?.ReqAuthenticate(field, DlgId);
				if (loginResult == null) {
					NLogger.LogSysDebug("未连接。", "");
					return;
				}
				else if (loginResult != 0) {
					string errMsg = api?.GetApiErrorMsg(loginResult.Value);
					rsp.ErrorNo = -2;
					rsp.ErrorInfo = errMsg;
					callback?.Invoke(rsp, true);
				}
			});
			return 0;
		}
		/// <summary>
		/// 客户终端登入
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqLogin(ReqLoginField req, Action<RspLogin, bool> callback) {
			Task.Factory.StartNew(() => {
				// Same bounded wait as ReqAuthenticate, but connection is not re-checked
				// afterwards; the login is attempted even after a timeout.
				if (!IsConnected) {
					connectedEvent.WaitOne(5000);
				}
				int DlgId = dlgContainer.GetDlgID();
				dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));

				TALBERIAReqUserLoginField field = new TALBERIAReqUserLoginField();
				field.AccountID = User.AccountID;
				field.Password = User.Password.Decrypt();
				// The application type comes from the user's OpEntrustWay, and the application
				// info is a fixed string.
				field.UserApplicationType = User.OpEntrustWay;
				field.UserApplicationInfo = "HS_Trade_Speed_API_1.0.0_CSharp";

				int? loginResult = api?.ReqUserLogin(field, DlgId);
				// If api is null the task returns silently and the callback is never invoked.
				if (loginResult == null) {
					return;
				}
				else if (loginResult != 0) {
					string errMsg = api?.GetApiErrorMsg(loginResult.Value);
					RspLogin rsp = new RspLogin();
					rsp.RequestID = req.RequestID;
					// Unlike ReqAuthenticate, ErrorNo carries the api's own return code rather
					// than -2.
					rsp.ErrorNo = loginResult.Value;
					rsp.ErrorInfo = errMsg;
					callback?.Invoke(rsp, true);
				}
			});
			return 0;
		}

		/// <summary>
		/// 银行余额查询
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int QueryBankBalance(ReqamtQry req, Action<object, bool> callback) {
			// The pattern shared by the request methods below: reserve an id, register the
			// callback with the caller's RequestID, build the field, send, and return the send
			// result unchanged.
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			TALBERIAReqQueryBankBalanceField field = new TALBERIAReqQueryBankBalanceField();
			field.BankID = req.BankNo; //银行账号ID
			field.BankPassword = req.BankPassword; //银行密码
			field.FundPassword = req.FundPassword; //资金密码（登录密码）
			return api.ReqQueryBankBalance(field, DlgId);
		}
		/// <summary>
		/// 银期转账
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqBankTransfer(ReqBankTransfer req, Action<RspBankTransfer, bool> callback) {
			// Returns the api send code directly; a nonzero code is not turned into a callback
			// here.
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			TALBERIAReqTransferField field = new TALBERIAReqTransferField();
			field.BankID = req.BankNo; //银行账号ID
			field.TransferType = req.TransferDirection; //转帐方向
			field.OccurBalance = req.OccurBalance; //发生金额
			field.FundPassword = req.FundPassword; //资金密码（登录密码）
			field.BankPassword = req.BankPassword; //银行密码
			return api.ReqTransfer(field, DlgId);
		}

		/// <summary>
		/// 银期转账流水查询
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqBanktransferQry(ReqBanktransferQry req, Action<RspBanktransferQry, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			TALBERIAReqQryTransferField field = new TALBERIAReqQryTransferField();
			field.BankID = req.BankNo; //银行账号ID
			// The caller's EntrustNo is sent as the transfer serial id used to filter the query.
			field.TransferSerialID = req.EntrustNo; //流水号
			return api.ReqQryTransfer(field, DlgId);
		}

		/// <summary>
		/// 最大可报数量（开仓数量）查询
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqCheckAmount(ReqCheckAmountField req, Action<RspCheckAmount, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			// Registered with request id 0 instead of req.RequestID, so the stored callback info
			// carries 0 for every max-volume query.
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, 0));

			TALBERIAReqQueryMaxOrderVolumeField field = new TALBERIAReqQueryMaxOrderVolumeField();
			// ExchangeIdToServer converts the caller's exchange type into the form the api
			// expects; most methods below do the same.
			field.ExchangeID = req.ExchangeType.ExchangeIdToServer();
			field.InstrumentID = req.EntrustCode;
			field.OrderPrice = req.EntrustPrice; //委托价格
			field.Direction = req.EntrustBs; //买卖
			field.OffsetFlag = req.EntrustKp; //开平
			// The OrderCommand enum is sent as its integer value, and the combination position id
			// is passed through.
			field.OrderCommand = (int)req.OrderCommand;
			field.CombPositionID = req.CombPositionID;

			return api.ReqQueryMaxOrderVolume(field, DlgId);
		}
		/// <summary>
		/// 修改密码请求
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ClientPwdMod(ReqClientPwdMod req, Action<RspClientPwdMod, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));

			TALBERIAReqUserPasswordUpdateField field = new TALBERIAReqUserPasswordUpdateField();
			// The old password is decrypted first. If that gives null, empty or whitespace, the
			// value exactly as received is sent instead, so both encrypted and plain input reach
			// the api.
			string oldPwd = req.Password.Decrypt();
			if (!string.IsNullOrWhiteSpace(oldPwd)) {
				field.Password = oldPwd;
			}
			else {
				field.Password = req.Password;
			}
			field.PasswordType = req.PasswordType;

			// The same decrypt-or-pass-through rule is applied to the new password.
			string newPwd = req.NewPassword.Decrypt();
			if (!string.IsNullOrWhiteSpace(newPwd)) {
				field.NewPassword = newPwd;
			}
			else {
				field.NewPassword = req.NewPassword;
			}
			return api.ReqUserPasswordUpdate(field, DlgId);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqEntrust(ReqEntrustField req, Action<RspEntrust, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));

			TALBERIAReqOrderInsertField field = new TALBERIAReqOrderInsertField();
			field.InstrumentID = req.EntrustCode; //合约代码
			field.Direction = req.EntrustBs; //买卖
			field.OffsetFlag = req.EntrustKp; //开平
			field.ExchangeID = req.ExchangeType.ExchangeIdToServer(); //交易所代码
			field.HedgeType = req.Hedge; //投机套保
			field.OrderRef = req.EntrustReference; //报单引用
			field.OrderPrice = req.EntrustPrice; //委托价格
			field.OrderVolume = req.EntrustAmount; //委托数量
			field.MinVolume = req.Fex_min_volume; //最小数量
			field.SpringPrice = req.SpringPrice; //触发价格
			field.CombPositionID = req.CombPositionID;
			field.OrderCommand = (int)req.OrderCommand; //委托命令
			return api.ReqOrderInsert(field, DlgId);
		}

		/// <summary>
		/// 帐户银行帐户查询
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqClientBankAccountQry(ReqClientBankacctQry req, Action<RspClientBankacctQry, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));

			TALBERIAReqQueryBankAccountField field = new TALBERIAReqQueryBankAccountField();
			field.BankID = req.BankNo; //银行账号ID
			return api.ReqQueryBankAccount(field, DlgId);
		}

		/// <summary>
		/// 期货委托下单
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqOrderInsert(ReqEntrustField req, Action<RspEntrust, bool> callback) {
			// Unlike ReqEntrust, MinVolume and SpringPrice are not set here, and the order command
			// may be derived from the price.
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));

			TALBERIAReqOrderInsertField field = new TALBERIAReqOrderInsertField();
			field.InstrumentID = req.EntrustCode; //合约代码
			field.Direction = req.EntrustBs; //买卖
			field.OffsetFlag = req.EntrustKp; //开平
			field.ExchangeID = req.ExchangeType.ExchangeIdToServer(); //交易所代码
			field.HedgeType = req.Hedge; //投机套保
			field.OrderRef = req.EntrustReference; //报单引用
			field.OrderPrice = req.EntrustPrice; //委托价格
			field.OrderVolume = req.EntrustAmount; //委托数量
			field.CombPositionID = req.CombPositionID;
			// An explicit command is sent unchanged; only HSUFX_OC_NONE triggers the choice below.
			if (req.OrderCommand != OrderCommand.HSUFX_OC_NONE) {
				field.OrderCommand = (int)req.OrderCommand;
			}
			else {
				// The price is compared with a 1e-6 tolerance. For example, 3520.0 gives Limit,
				// while 0 or 0.0000005 gives Market.
				if (Math.Abs(field.OrderPrice) > 1e-6f) {
					// HSUFX_OC_LIMITPRICE 限价委托
					field.OrderCommand = (int)OrderCommand.Limit;
				}
				else {
					// HSUFX_OC_BESTPRICE 最优价（无价）
					field.OrderCommand = (int)OrderCommand.Market;
				}
			}
			return api.ReqOrderInsert(field, DlgId);
		}
		/// <summary>
		/// 笔数流水查询
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int QryBusiness(ReqQryField req, Action<RspQryBusiness, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			// Trades are filtered by exchange and instrument code taken from the caller's request.
			TALBERIAReqQryTradeField field = new TALBERIAReqQryTradeField();
			field.ExchangeID = req.ExchangeType.ExchangeIdToServer(); //交易所代码
			field.InstrumentID = req.Code; //合约代码
			return api.ReqQryTrade(field, DlgId);
		}

		/// <summary>
		/// 查询期货账户资金
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int QryFund(ReqQryField req, Action<RspFutuQryFund, bool> callback) {
			// The two QryFund overloads send an identical empty account query and differ only in
			// the callback type stored under DlgId.
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			TALBERIAReqQryTradingAccountField field = new TALBERIAReqQryTradingAccountField();
			return api.ReqQryTradingAccount(field, DlgId);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int QryFund(ReqQryField req, Action<SpeedRspQryTradingAccountField, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			TALBERIAReqQryTradingAccountField field = new TALBERIAReqQryTradingAccountField();
			return api.ReqQryTradingAccount(field, DlgId);
		}
		/// <summary>
		/// 查询期货账户手续费
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int QryFutuAccountFares(ReqAccountFares req, Action<RspFutuAccountFares, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			// Commission is queried by instrument, exchange and product type.
			TALBERIAReqQryCommissionField field = new TALBERIAReqQryCommissionField();
			field.InstrumentID = req.FutuCode; //合约代码
			field.ExchangeID = req.ExchangeType.ExchangeIdToServer(); //交易所代码
			field.ProductType = req.FutuProductType; //合约品种类型
			return api.ReqQryCommission(field, DlgId);
		}

		/// <summary>
		/// 合约详情信息查询
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int QryCodeInfo(ReqCodeInfoField req, Action<RspQryHQSnapshot, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			// Instrument details are queried by exchange and code, and the result is delivered as
			// a quote snapshot type.
			TALBERIAReqQryInstrumentField field = new TALBERIAReqQryInstrumentField();
			field.ExchangeID = req.ExchangeType.ExchangeIdToServer(); //交易所代码
			field.InstrumentID = req.Code; //合约代码
			return api.ReqQryInstrument(field, DlgId);
		}

		/// <summary>
		/// 交易所状态查询请求
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqExchangeStatusQry(ReqExchangeStatusQry req, Action<RspFutuExchangeStatusQry, bool> callback) {
			// No request reaches the api here. A task invokes the callback with ErrorNo 0, empty
			// exchange and code types, and the last flag true.
			Task task = new Task(() => {
				callback(new RspFutuExchangeStatusQry() {
					ErrorNo = 0,
					FutuExchType = string.Empty,
					FutuCodeType = string.Empty,
				},
				true);
			});
			task.Start();
			// The method returns -1 even though the callback reports ErrorNo 0, and the callback
			// may run after this return.
			return -1;
		}
		/// <summary>
		/// 查询期货保证金
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int QryFutuMarginInfo(ReqQryMarginInfo req, Action<RspFutuQryMarginInfo, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			// Margin is queried per exchange, instrument and hedge type.
			TALBERIAReqQryMarginField field = new TALBERIAReqQryMarginField();
			field.ExchangeID = req.ExchangeType.ExchangeIdToServer(); //交易所代码
			field.InstrumentID = req.Code; //合约代码
			field.HedgeType = req.HedgeType; //投机套保
			return api.ReqQryMargin(field, DlgId);
		}

		/// <summary>
		/// 持仓情况查询
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int QryHold(ReqQryField req, Action<RspQryHold, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			// Positions are filtered by exchange and instrument code from the request.
			TALBERIAReqQryPositionField field = new TALBERIAReqQryPositionField();
			field.ExchangeID = req.ExchangeType.ExchangeIdToServer(); //交易所代码
			field.InstrumentID = req.Code; //合约代码
			return api.ReqQryPosition(field, DlgId);
		}

		/// <summary>
		/// 持仓明细查询
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int QryHoldDetail(ReqQryHoldDetail req, Action<RspFutuQryHoldDetail, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			// No filter is copied into the field; the request only supplies the RequestID for the
			// callback.
			TALBERIAReqQryPositionDetailField field = new TALBERIAReqQryPositionDetailField();
			return api.ReqQryPositionDetail(field, DlgId);
		}

		/// <summary>
		/// 报单查询
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int QryOrder(ReqQryField req, Action<RspQryOrder, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			TALBERIAReqQryOrderField field = new TALBERIAReqQryOrderField();
			field.ExchangeID = req.ExchangeType.ExchangeIdToServer(); //交易所代码
			field.InstrumentID = req.Code; //合约代码
			// An EntrustNo of 0 is sent as an empty string rather than "0".
			field.OrderSysID = req.EntrustNo == 0 ? string.Empty : req.EntrustNo.ToString(); //报单编号
			return api.ReqQryOrder(field, DlgId);
		}

		/// <summary>
		/// 对账单确认
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqBillInfoConfirm(ReqBillInfoConfirm req, Action<RspBillInfoConfirm, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			// The confirmation field is sent empty; the request only contributes its RequestID.
			TALBERIAReqBillConfirmField field = new TALBERIAReqBillConfirmField();
			return api.ReqBillConfirm(field, DlgId);
		}

		/// <summary>
		/// 对帐单查询
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqBillInfoQry(ReqBillInfoQry req, Action<RspBillInfoQry, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			// The begin and end dates are copied as they are from the request.
			TALBERIAReqQueryBillContentField field = new TALBERIAReqQueryBillContentField();
			field.BeginDate = req.BeginDate; //开始日期（空为查询所有日期条件）
			field.EndDate = req.EndDate; //结束日期（空为查询所有日期条件）
			return api.ReqQueryBillContent(field, DlgId);
		}

		/// <summary>
		/// 系统参数查询
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqSysConfigQry(ReqSysConfigQry req, Action<RspFutuSysConfigQry, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			// The system-config field is sent empty, with no filters from the request.
			TALBERIAReqQrySysConfigField field = new TALBERIAReqQrySysConfigField();
			return api.ReqQrySysConfig(field, DlgId);
		}

		/// <summary>
		/// 期货委托撤单
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqWithdraw(ReqWithdrawField req, Action<RspWithdraw, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			// The whole request object, not its RequestID, is stored with the callback.
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req));
			TALBERIAReqOrderActionField field = new TALBERIAReqOrderActionField();
			field.ExchangeID = req.ExchangeType.ExchangeIdToServer();
			field.OrderRef = req.EntrustReference;
			// The order is identified by exchange, order reference, system id (taken from
			// ConfirmId) and session number.
			field.OrderSysID = req.ConfirmId;
			field.SessionID = req.SessionNo;
			return api.ReqOrderAction(field, DlgId);
		}

		/// <summary>
		/// 实时行情查询
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int QryCodeQuote(ReqQryField req, Action<RspQryHQSnapshot, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			// Depth market data is queried per exchange and instrument code.
			TALBERIAReqQryDepthMarketDataField field = new TALBERIAReqQryDepthMarketDataField();
			field.ExchangeID = req.ExchangeType.ExchangeIdToServer(); //交易所代码
			field.InstrumentID = req.Code; //合约代码
			return api.ReqQryDepthMarketData(field, DlgId);
		}

		/// <summary>
		/// 期货委托锁券
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqLockInsert(ReqLockInsertField req, Action<RspLockInsertField, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			TALBERIAReqLockInsertField field = new TALBERIAReqLockInsertField();
			// Unlike most requests, the exchange here comes from the request's ExchangeID
			// property, still converted with ExchangeIdToServer.
			field.ExchangeID = req.ExchangeID.ExchangeIdToServer(); //交易所代码
			field.LockType = req.LockType; //锁券类型
			field.OrderVolume = req.OrderVolume; //委托数量
			field.UnderlyingInstrID = req.UnderlyingInstrID; //合约代码
			return api.ReqLockInsert(field, DlgId);
		}

		/// <summary>
		/// 查询可锁券数量
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqQryLockVolume(ReqQryLockVolumeField req, Action<RspQryLockVolumeField, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			// Lockable volume is queried per exchange, lock type and underlying instrument.
			TALBERIAReqQryLockVolumeField field = new TALBERIAReqQryLockVolumeField();
			field.ExchangeID = req.ExchangeID.ExchangeIdToServer(); //交易所代码
			field.LockType = req.LockType; //锁券类型
			field.UnderlyingInstrID = req.UnderlyingInstrID; //合约代码
			return api.ReqQryLockVolume(field, DlgId);
		}

		/// <summary>
		/// 期货锁券查询
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqQryLock(ReqQryLockField req, Action<RspQryLockField, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			// Locks are filtered by exchange, lock order system id and underlying instrument.
			TALBERIAReqQryLockField field = new TALBERIAReqQryLockField();
			field.ExchangeID = req.ExchangeID.ExchangeIdToServer(); //交易所代码
			field.LockOrderSysID = req.LockOrderSysID; //锁券报单编号
			field.UnderlyingInstrID = req.UnderlyingInstrID; //合约代码
			return api.ReqQryLock(field, DlgId);
		}

		/// <summary>
		/// 查询客户通知
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int QryClientNotice(ReqClientNotice req, Action<RspClientNotice, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			// The notice query field is sent empty.
			TALBERIAReqQryClientNoticeField field = new TALBERIAReqQryClientNoticeField();
			return api.ReqQryClientNotice(field, DlgId);
		}

		/// <summary>
		/// 行权委托指令撤单 
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqExecOrderAction(ReqExerciseOrderActionField req, Action<RspExerciseOrderActionField, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			// An exercise order is identified by its system id, or by its reference together with
			// the session number.
			TALBERIAReqExerciseOrderActionField field = new TALBERIAReqExerciseOrderActionField();
			field.ExchangeID = req.ExchangeType.ExchangeIdToServer(); //交易所代码
			field.ExerciseOrderSysID = req.ExerciseOrderSysID; //行权委托报单编号
			field.ExerciseRef = req.ExerciseReference; //行权委托报单引用
			field.SessionID = req.SessionNo; //前置与会话编号
			return api.ReqExerciseOrderAction(field, DlgId);
		}

		/// <summary>
		/// 行权委托
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqExecOrderInsert(ReqExecOrderInsert req, Action<RspExerciseOrderInsertField, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			// ApplyAmount becomes the order volume and ApplyFlag the exercise type.
			TALBERIAReqExerciseOrderInsertField field = new TALBERIAReqExerciseOrderInsertField();
			field.ExchangeID = req.ExchangeType.ExchangeIdToServer(); //交易所代码
			field.InstrumentID = req.Code; //合约代码
			field.OrderVolume = req.ApplyAmount; //委托数量
			field.HedgeType = req.HedgeType; //投机套保
			field.ExerciseType = req.ApplyFlag; //行权类型
			return api.ReqExerciseOrderInsert(field, DlgId);
		}
		/// <summary>
		/// 期货行权查询
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqQryExercise(ReqExpireSerialQry req, Action<RspExpireSerialQry, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			// Only the exchange is used as a filter for the exercise query.
			TALBERIAReqQryExerciseField field = new TALBERIAReqQryExerciseField();
			field.ExchangeID = req.ExchangeType.ExchangeIdToServer(); //交易所代码
			return api.ReqQryExercise(field, DlgId);
		}

		/// <summary>
		/// 查询可行权数量
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqQueryExerciseVolume(ReqQueryExerciseVolumeField req, Action<RspQueryExerciseVolumeField, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			// Exercisable volume is queried per exchange and instrument.
			TALBERIAReqQueryExerciseVolumeField field = new TALBERIAReqQueryExerciseVolumeField();
			field.ExchangeID = req.ExchangeID.ExchangeIdToServer(); //交易所代码
			field.InstrumentID = req.InstrumentID; //合约代码
			return api.ReqQueryExerciseVolume(field, DlgId);
		}

		/// <summary>
		/// 查询备兑券
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqQryCoveredShort(ReqQryCoveredShortField req, Action<RspQryCoveredShortField, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			// Covered-short positions are filtered by exchange alone.
			TALBERIAReqQryCoveredShortField field = new TALBERIAReqQryCoveredShortField();
			field.ExchangeID = req.ExchangeID.ExchangeIdToServer(); //交易所代码
			return api.ReqQryCoveredShort(field, DlgId);
		}

		/// <summary>
		/// 查询期货行权分配
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqQryExerciseAssign(ReqQryExerciseAssignField req, Action<RspQryExerciseAssignField, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			// Assignments are filtered by exchange, instrument and position type.
			TALBERIAReqQryExerciseAssignField field = new TALBERIAReqQryExerciseAssignField();
			field.ExchangeID = req.ExchangeID.ExchangeIdToServer(); //交易所代码
			field.InstrumentID = req.InstrumentID; //合约代码
			field.PositionType = req.PositionType; //持仓类型
			return api.ReqQryExerciseAssign(field, DlgId);
		}

		/// <summary>
		/// 组合策略指令录入
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqCombActionInsert(ReqCombActionInsertField req, Action<RspCombActionInsertField, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			// Every combination attribute, volume, hedge type and direction is copied one for one
			// from the request.
			TALBERIAReqCombActionInsertField field = new TALBERIAReqCombActionInsertField();
			field.ExchangeID = req.ExchangeID.ExchangeIdToServer(); //交易所代码
			field.InstrumentID = req.InstrumentID; //合约代码
			field.CombStrategyID = req.CombStrategyID; //组合策略代码
			field.CombPositionID = req.CombPositionID; //组合持仓代码
			field.CombDirection = req.CombDirection; //组合方向
			field.OrderVolume = req.OrderVolume; //组合持仓数量
			field.HedgeType = req.HedgeType; //投机套保
			field.Direction = req.Direction; //买卖
			return api.ReqCombActionInsert(field, DlgId);
		}

		/// <summary>
		/// 组合策略指令查询
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqQryCombAction(ReqQryCombActionField req, Action<RspQryCombActionField, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			// Combination actions are filtered by exchange, instrument and combination order
			// system id.
			TALBERIAReqQryCombActionField field = new TALBERIAReqQryCombActionField();
			field.ExchangeID = req.ExchangeID.ExchangeIdToServer(); //交易所代码
			field.InstrumentID = req.InstrumentID; //合约代码
			field.CombOrderSysID = req.CombOrderSysID; //组合操作报单编号
			return api.ReqQryCombAction(field, DlgId);
		}

		/// <summary>
		/// 可组合持仓量查询
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqQryCombVolume(ReqQryCombVolumeField req, Action<RspQryCombVolumeField, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			// Combinable volume is queried for one strategy, position id and direction.
			TALBERIAReqQryCombVolumeField field = new TALBERIAReqQryCombVolumeField();
			field.ExchangeID = req.ExchangeID.ExchangeIdToServer(); //交易所代码
			field.InstrumentID = req.InstrumentID; //合约代码
			field.CombStrategyID = req.CombStrategyID; //组合策略代码
			field.CombPositionID = req.CombPositionID; //组合持仓代码
			field.CombDirection = req.CombDirection; //组合方向
			return api.ReqQryCombVolume(field, DlgId);
		}

		/// <summary>
		/// 查询组合持仓明细
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqQryPositionCombineDetail(ReqQryPositionCombineDetailField req, Action<RspQryPositionCombineDetailField, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			// The combined-position detail field is sent empty.
			TALBERIAReqQryPositionCombineDetailField field = new TALBERIAReqQryPositionCombineDetailField();
			return api.ReqQryPositionCombineDetail(field, DlgId);
		}

		/// <summary>
		/// 多中心资金划转
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqMultiCenterFundTrans(ReqMultiCenterFundTransField req, Action<RspMultiCenterFundTransField, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			// Here the field is built before the callback is registered; registration still
			// happens before the send.
			TALBERIAReqMultiCentreFundTransField field = new TALBERIAReqMultiCentreFundTransField();
			// Currency and direction are narrowed to sbyte without a checked context, so a value
			// outside -128..127 wraps; for example, 200 becomes -56.
			field.CurrencyID = (sbyte)req.CurrencyID;//币种
			field.TransDirection = (sbyte)req.TransDirection;//方向
			field.OccurBalance = req.OccurBalance;//金额
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			return api.ReqMultiCentreFundTrans(field, DlgId);
		}

		/// <summary>
		/// 资金划转
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqFundTrans(ReqFundTransField req, Action<RspFundTransField, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			TALBERIAReqFundTransField field = new TALBERIAReqFundTransField();
			// Unlike the multi-centre transfer, the values are copied with no narrowing cast.
			field.CurrencyID = req.CurrencyID;//币种
			field.TransDirection = req.TransDirection;//方向
			field.OccurBalance = req.OccurBalance;//金额
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			return api.ReqFundTrans(field, DlgId);
		}
		/// <summary>
		/// 资金划转流水查询
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqQryFundTrans(ReqQryFundTransField req, Action<RspQryFundTransField, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			// The fund-transfer record query field is sent empty.
			TALBERIAReqQryFundTransField field = new TALBERIAReqQryFundTransField();
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			return api.ReqQryFundTrans(field, DlgId);
		}

		/// <summary>
		/// 标的指数查询
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqQryOptUnderly(ReqQryOptUnderlyField req, Action<RspQryOptUnderlyField, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			TALBERIAReqQryOptUnderlyField field = new TALBERIAReqQryOptUnderlyField();
			// The exchange id is copied as it stands, with no ExchangeIdToServer call, so the
			// request must already hold the form the api expects.
			field.ExchangeID = req.ExchangeID;
			field.UnderlyingInstrID = req.UnderlyingInstrID;
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			return api.ReqQryOptUnderly(field, DlgId);
		}

		/// <summary>
		/// 标的深度行情查询
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqQrySecuDepthMarket(ReqQrySecuDepthMarketField req, Action<RspQrySecuDepthMarketField, bool> callback) {
			int DlgId = dlgContainer.GetDlgID();
			TALBERIAReqQrySecuDepthMarketField field = new TALBERIAReqQrySecuDepthMarketField();
			// As in ReqQryOptUnderly, the exchange id is passed through without conversion.
			field.ExchangeID = req.ExchangeID;
			field.UnderlyingInstrID = req.UnderlyingInstrID;
			dlgContainer.AddOnReceivedCallbackHandler(DlgId.ToString(), new DelegateInfo(callback, req.RequestID));
			return api.ReqQrySecuDepthMarket(field, DlgId);
		}
		#endregion

		#region SubScribeAPI
		/// <summary>
		/// 订阅接口
		/// </summary>
		/// <param name="orderRtn">报单推送</param>
		/// <param name="tradeRtn">成交推送</param>
		/// <param name="exchStatusRtn">交易所状态</param>
		/// <param name="noticeRtn">系统通知推送</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int Subscribe(Action<PushOrderRtn> orderRtn, Action<PushTradeRtn> tradeRtn, Action<RspExchangeStatus> exchStatusRtn, Action<RspClientNotice> noticeRtn) {
			// Each handler is replaced, not combined, so only the latest Subscribe call receives
			// pushes.
			OrderRtn2 = orderRtn;
			TradeRtn2 = tradeRtn;
			exchangeStatusRtn2 = exchStatusRtn;
			NoticeRtn2 = noticeRtn;
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int SubscribeEx(
			Action<RspCombActionField> RtnCombActionField,
			Action<RspExpireSerialQry> RtnExerciseField,
			Action<RspQryLockField> RtnLockField,
			Action<PushQuoteField> QryQuoteRtn = null
			) {
			// The handlers are replaced by assignment, so a later SubscribeEx call replaces
			// earlier ones.
			this.CombActionField = RtnCombActionField;
			this.ExerciseRtn3 = RtnExerciseField;
			this.LockRtn3 = RtnLockField;
			return 0;
		}

		#endregion

		#region OnRspQry
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OnOrderReceived(PushOrderRtn o) {
			OrderRtn2?.Invoke(o);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OnTradeReceived(PushTradeRtn o) {
			TradeRtn2?.Invoke(o);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OnExerciseReceived(RspExpireSerialQry o) {
			ExerciseRtn3?.Invoke(o);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OnLockReceived(RspQryLockField o) {
			LockRtn3?.Invoke(o);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OnCombReceived(RspCombActionField o) {
			CombActionField?.Invoke(o);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OnNoticeReceived(RspClientNotice o) {
			NoticeRtn2?.Invoke(o);
		}

		#endregion

	}
}
