/*
 * Turns data-model queries into numbered UFX request objects, sends them over the base class's T2
 * connection through RequestHelper, and maps each numbered reply back into a data-model response
 * for the caller's callback. Most queries share one paging pattern. When a reply arrives marked as
 * the end but still carries a position string, the callback is told false, the cursor is advanced,
 * and the method itself is queued with PagingData to fetch the next page. Subscribe and
 * SubscribeRisk register push handlers on T2Suber, first cutting the user's fund accounts into
 * length-limited groups with SplitFundAccounts. Credentials are copied from the base User into
 * every request.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using TradeGateway.UfxClient;
using Prironor.Api.TradeApi.Extend;
using Prironor.Api.Ufx.VELMENIA.Request;
using Prironor.Api.Ufx.VELMENIA.Response;
using Prironor.Api.Ufx.Response;
using Prironor.Api.Ufx.Request;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using DataModel = Prironor.DataModel;

namespace Trading.Gateway.Client
{
	/// <summary>
	/// Velmenia trade API whose overrides fill in account, strategy, dictater and risk-warning
	/// queries and the push subscriptions, all reusing the base T2Comm and T2Suber channels.
	/// </summary>
	internal class TradeQueryService : VelmeniaTradeApi
	{
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TradeQueryService(DataModel.Common.UserBase user, DataModel.Common.ServerConfig serverConfig) : base(user, serverConfig)
		{
		}

        /// <summary>
        /// NoInlining matters here: the method reads its own stack frame, and if it were inlined,
        /// frame 0 would belong to the caller. PagingData would then re-invoke the wrong method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int ReqAccInfoRelation(DataModel.Request.ReqAccInfoRelation req, Action<DataModel.Rsponse.RspAccInfoRelation, bool> callback)
		{
			// Captured so the paging branch can hand this exact method to PagingData, which uses
			// it to run the next page.
			MethodBase method = new StackFrame(0).GetMethod();
			Req8020010 request = new Req8020010();
			request.RequestID = req.RequestID;
			request.OpBranchNo = User.OpBranchNo;
			request.OpEntrustWay = User.OpEntrustWay;
			request.BranchNo = User.BranchNo;
			request.OperatorNo = User.OperatorNo;
			request.Password = User.Password;
			request.UserToken = User.UserToken;
			// Page size is fixed at 1000 here. The other paged queries honour req.RequestNum
			// instead.
			request.RequestNum = 1000;
			request.PositionStr = req.PositionStr;
			// Alias captured by the response delegate, which echoes the password from the request
			// rather than from the reply.
			Req8020010 requestObj = request;
			// The delegate runs for each reply object with isEnd marking the last record of the
			// current page. It converts Rsp8020010 into RspAccInfoRelation.
			RequestHelper<Req8020010, Rsp8020010> helper = new RequestHelper<Req8020010, Rsp8020010>(requestObj, delegate(object obj, bool isEnd)
			{
				Rsp8020010 rsp = obj as Rsp8020010;
				DataModel.Rsponse.RspAccInfoRelation RspAccInfoRelation = new DataModel.Rsponse.RspAccInfoRelation();
				RspAccInfoRelation.RequestID = rsp.RequestID;
				RspAccInfoRelation.ErrorNo = rsp.ErrorNo;
				RspAccInfoRelation.ErrorInfo = rsp.ErrorInfo;
				RspAccInfoRelation.ServiceConfigIP = User.ServiceConfigIP;
				RspAccInfoRelation.OperatorNo = rsp.OperatorNo;
				RspAccInfoRelation.Password = requestObj.Password;
				RspAccInfoRelation.BranchNo = rsp.BranchNo;
				RspAccInfoRelation.AccountName = rsp.AccountName;
				RspAccInfoRelation.AssetProp = rsp.AssetProp;
				RspAccInfoRelation.PtunitStatus = rsp.PtunitStatus;
				// AccessPlatType (char code 0) and BrokerId ("") are fixed values, not read from
				// the reply.
				RspAccInfoRelation.AccessPlatType = Convert.ToChar(0);
				RspAccInfoRelation.BrokerId = "";
				RspAccInfoRelation.FundAccount = rsp.FundAccount;
				RspAccInfoRelation.ClientName = rsp.ClientName;
				RspAccInfoRelation.PositionStr = rsp.PositionStr;
				// Example: page one ends with isEnd true and PositionStr "P1". The flag becomes
				// false, req.PositionStr becomes "P1" and the method is queued. A later page
				// ending with an empty PositionStr passes true, so the caller sees true only once,
				// on the last page.
				bool flag = isEnd;
				if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
				{
					flag = false;
					// req is mutated in place, so the queued call sends the same request object
					// with the new cursor.
					req.PositionStr = rsp.PositionStr;
					PagingData.GetInstance().EnterQueue(this, method, req, callback);
				}
				callback(RspAccInfoRelation, flag);
			}, -1, -1);
			// Returns whatever Execute reports for sending the first page. Results arrive later
			// through the delegate.
			return helper.Execute(base.T2Comm);
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int ReqAccInfoRelationWithPasswordType(DataModel.Request.ReqAccInfoRelation req, Action<DataModel.Rsponse.RspAccInfoRelation, bool> callback)
		{
			MethodBase method = new StackFrame(0).GetMethod();
			Req8020021 request = new Req8020021();
			request.RequestID = req.RequestID;
			request.OpBranchNo = User.OpBranchNo;
			request.OpEntrustWay = User.OpEntrustWay;
			request.BranchNo = User.BranchNo;
			request.OperatorNo = User.OperatorNo;
			request.PasswordType = User.PasswordType;
			request.Password = User.Password;
			request.UserToken = User.UserToken;
			// Zero or negative means the default. For example, RequestNum 0 sends 1000, and
			// RequestNum 50 sends 50.
			request.RequestNum = ((req.RequestNum > 0) ? req.RequestNum : 1000);
			request.PositionStr = req.PositionStr;
			Req8020021 requestObj = request;
			RequestHelper<Req8020021, Rsp8020021> helper = new RequestHelper<Req8020021, Rsp8020021>(requestObj, delegate(object obj, bool isEnd)
			{
				Rsp8020021 rsp = obj as Rsp8020021;
				DataModel.Rsponse.RspAccInfoRelation RspAccInfoRelation = new DataModel.Rsponse.RspAccInfoRelation();
				RspAccInfoRelation.RequestID = rsp.RequestID;
				RspAccInfoRelation.ErrorNo = rsp.ErrorNo;
				RspAccInfoRelation.ErrorInfo = rsp.ErrorInfo;
				RspAccInfoRelation.ServiceConfigIP = User.ServiceConfigIP;
				RspAccInfoRelation.OperatorNo = rsp.OperatorNo;
				RspAccInfoRelation.Password = requestObj.Password;
				// Trader id and name come from the account group code and name. FundAccount comes
				// from TraderAccount.
				RspAccInfoRelation.TraderId = rsp.AccountGroupCode;
				RspAccInfoRelation.TraderName = rsp.AccountGroupName;
				RspAccInfoRelation.AccessPlatType = Convert.ToChar(0);
				RspAccInfoRelation.BrokerId = "";
				RspAccInfoRelation.FundAccount = rsp.TraderAccount;
				RspAccInfoRelation.PositionStr = rsp.PositionStr;
				bool flag = isEnd;
				if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
				{
					flag = false;
					req.PositionStr = rsp.PositionStr;
					PagingData.GetInstance().EnterQueue(this, method, req, callback);
				}
				callback(RspAccInfoRelation, flag);
			}, -1, -1);
			return helper.Execute(base.T2Comm);
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int QryAvailableStrategyInfo(DataModel.Request.ReqStrategyInfo req, Action<DataModel.Rsponse.RspStrategy, bool> callback)
		{
			MethodBase method = new StackFrame(0).GetMethod();
			Req8020023 request = new Req8020023();
			request.RequestID = req.RequestID;
			request.OpBranchNo = User.OpBranchNo;
			request.OpEntrustWay = User.OpEntrustWay;
			request.UserToken = User.UserToken;
			request.BranchNo = User.BranchNo;
			request.OperatorNo = User.OperatorNo;
			request.BranchNo = User.BranchNo;
			request.PasswordType = User.PasswordType;
			request.Password = User.Password;
			request.RequestNum = ((req.RequestNum > 0) ? req.RequestNum : 1000);
			request.PositionStr = req.PositionStr;
			Req8020023 requestObj = request;
			RequestHelper<Req8020023, Rsp8020023> helper = new RequestHelper<Req8020023, Rsp8020023>(requestObj, delegate(object obj, bool isEnd)
			{
				Rsp8020023 rsp = obj as Rsp8020023;
				DataModel.Rsponse.RspStrategy RspStrategy = new DataModel.Rsponse.RspStrategy();
				RspStrategy.ErrorNo = rsp.ErrorNo;
				RspStrategy.ErrorInfo = rsp.ErrorInfo;
				RspStrategy.OperatorNo = rsp.OperatorNo;
				RspStrategy.TradeAccount = rsp.TraderAccount;
				RspStrategy.CombiNo = rsp.PtcombiNo;
				RspStrategy.PositionStr = rsp.PositionStr;
				bool flag = isEnd;
				if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
				{
					flag = false;
					req.PositionStr = rsp.PositionStr;
					PagingData.GetInstance().EnterQueue(this, method, req, callback);
				}
				callback(RspStrategy, flag);
			}, -1, -1);
			return helper.Execute(base.T2Comm);
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int QryStrategyInfo(DataModel.Request.ReqStrategyInfo req, Action<DataModel.Rsponse.RspStrategy, bool> callback)
		{
			MethodBase method = new StackFrame(0).GetMethod();
			RequestHelper<Req8021008, Rsp8021008> helper = new RequestHelper<Req8021008, Rsp8021008>(new Req8021008
			{
				RequestID = req.RequestID,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				UserToken = User.UserToken,
				BranchNo = User.BranchNo,
				OperatorNo = User.OperatorNo,
				Password = User.Password,
				ProdAccount = req.TraderId,
				PtcombiNo = req.CombiNo,
				RequestNum = ((req.RequestNum > 0) ? req.RequestNum : 1000),
				PositionStr = req.PositionStr
			}, delegate(object obj, bool isEnd)
			{
				// Unlike the account queries, no RequestID is copied into the RspStrategy result.
				Rsp8021008 rsp = obj as Rsp8021008;
				DataModel.Rsponse.RspStrategy RspStrategy = new DataModel.Rsponse.RspStrategy();
				RspStrategy.ErrorNo = rsp.ErrorNo;
				RspStrategy.ErrorInfo = rsp.ErrorInfo;
				RspStrategy.OperatorNo = rsp.OperatorNo;
				RspStrategy.BranchNo = rsp.BranchNo;
				RspStrategy.ProductAccount = rsp.ProdAccount;
				RspStrategy.ProductName = rsp.ProductName;
				RspStrategy.CombiName = rsp.CombiName;
				RspStrategy.CombiNo = rsp.PtcombiNo;
				RspStrategy.PositionStr = rsp.PositionStr;
				bool flag = isEnd;
				if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
				{
					flag = false;
					req.PositionStr = rsp.PositionStr;
					PagingData.GetInstance().EnterQueue(this, method, req, callback);
				}
				callback(RspStrategy, flag);
			}, -1, -1);
			return helper.Execute(base.T2Comm);
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int ReqQryDictaterInfo(DataModel.Request.ReqDictaterInfo req, Action<DataModel.Rsponse.RspDictaterInfo> callback)
		{
			RequestHelper<Req8020027, Rsp8020027> helper = new RequestHelper<Req8020027, Rsp8020027>(new Req8020027
			{
				RequestID = req.RequestID,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				BranchNo = User.BranchNo,
				OperatorNo = User.OperatorNo,
				Password = User.Password,
				UserToken = User.UserToken,
				TraderAccount = req.FundAccount
			}, delegate(object obj, bool isEnd)
			{
				Rsp8020027 rsp = obj as Rsp8020027;
				DataModel.Rsponse.RspDictaterInfo RspDictaterInfo = new DataModel.Rsponse.RspDictaterInfo();
				RspDictaterInfo.RequestID = rsp.RequestID;
				RspDictaterInfo.ErrorNo = rsp.ErrorNo;
				RspDictaterInfo.ErrorInfo = rsp.ErrorInfo;
				RspDictaterInfo.FundAccount = rsp.TraderAccount;
				RspDictaterInfo.FundAccountName = rsp.TraderAccountName;
				RspDictaterInfo.DictaterName = rsp.DictaterName;
				RspDictaterInfo.IdNo = rsp.IdNo;
				RspDictaterInfo.Telephone = rsp.Telephone;
				RspDictaterInfo.AuthCode = rsp.AuthCode;
				callback(RspDictaterInfo);
			}, -1, -1);
			return helper.Execute(base.T2Comm);
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int ReqQryRiskWarnningInfo(DataModel.Request.ReqRiskWarnningInfo req, Action<DataModel.Rsponse.RspRiskWarnningInfo, bool> callback)
		{
			MethodBase method = new StackFrame(0).GetMethod();
			Req8300590 request = new Req8300590();
			request.RequestID = req.RequestID;
			request.OperatorNo = User.OperatorNo;
			// A stored cursor for this function ID, if any, overrides the default position string.
			// This is how the queued next-page call resumes.
			if (_positionStrDictionary.ContainsKey(request.FunctionID))
			{
				request.PositionStr = _positionStrDictionary[request.FunctionID];
			}
			Req8300590 requestObj = request;
			RequestHelper<Req8300590, Rsp8300590> helper = new RequestHelper<Req8300590, Rsp8300590>(requestObj, delegate(object obj, bool isEnd)
			{
				Rsp8300590 rsp = obj as Rsp8300590;
				bool flag = isEnd;
				if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
				{
					flag = false;
					// This method only adds or overwrites the entry for the function ID. The
					// queued call then reads it at request time.
					if (_positionStrDictionary.ContainsKey(requestObj.FunctionID))
					{
						_positionStrDictionary[requestObj.FunctionID] = rsp.PositionStr;
					}
					else
					{
						_positionStrDictionary.Add(requestObj.FunctionID, rsp.PositionStr);
					}
					PagingData.GetInstance().EnterQueue(this, method, req, callback);
				}
				// The response is built after the paging decision, so the queue entry is made
				// before the caller sees this record.
				DataModel.Rsponse.RspRiskWarnningInfo RspRiskWarnningInfo = new DataModel.Rsponse.RspRiskWarnningInfo();
				RspRiskWarnningInfo.TraderAccount = rsp.TraderAccount;
				RspRiskWarnningInfo.ExchangeType = rsp.ExchangeType;
				RspRiskWarnningInfo.FutuCode = rsp.FutuCode;
				RspRiskWarnningInfo.FutucodeType = rsp.FutucodeType;
				RspRiskWarnningInfo.FutuRiskId = rsp.FutuRiskId;
				RspRiskWarnningInfo.FutuRiskFlag = rsp.FutuRiskFlag;
				RspRiskWarnningInfo.FutuRiskType = rsp.FutuRiskType;
				RspRiskWarnningInfo.FutuRiskContent = rsp.FutuRiskContent;
				RspRiskWarnningInfo.PositionStr = rsp.PositionStr;
				// The callback is null-checked here, unlike in the other query methods.
				Action<DataModel.Rsponse.RspRiskWarnningInfo, bool> action = callback;
				if (action != null)
				{
					action(RspRiskWarnningInfo, flag);
				}
			}, -1, -1);
			return helper.Execute(base.T2Comm);
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int Subscribe(Action<DataModel.Rsponse.PushOrderRtn> orderRtn, Action<DataModel.Rsponse.PushTradeRtn> tradeRtn, Action<DataModel.Rsponse.RspExchangeStatus> exchStatusRtn, Action<DataModel.Rsponse.RspClientNotice> clientNoticeRtn)
		{
			if (base.T2Suber == null)
			{
				return -1;
			}

			// Groups are capped at 255 characters including separators. Each group gets its own
			// 10000 and 10001 subscription carrying the same user credentials.
			foreach (List<string> sub_fundaccounts in this.SplitFundAccounts(base.User.GetFundAccountInfo(), 255))
			{
				if (base.T2Suber.Subscriber<Push10000Ext>(new Sub10000
				{
					BranchNo = base.User.BranchNo,
					OpBranchNo = base.User.OpBranchNo,
					OpEntrustWay = base.User.OpEntrustWay,
					Password = base.User.Password,
					UserToken = base.User.UserToken,
					OperatorNo = base.User.OperatorNo,
					FundAccounts = sub_fundaccounts
				}, delegate(IApiRsp rsppush)
				{
					// Pushes of any other type are dropped silently. Conversion is delegated to
					// ToPushOrderRtn.
					Push10000Ext push10000Ext = rsppush as Push10000Ext;
					if (push10000Ext != null)
					{
						DataModel.Rsponse.PushOrderRtn pushOrderRtn = this.ToPushOrderRtn(push10000Ext);
						Action<DataModel.Rsponse.PushOrderRtn> action = orderRtn;
						if (action != null)
						{
							action(pushOrderRtn);
						}
					}
				}, true) <= 0)
				{
					return -1;
				}
				if (base.T2Suber.Subscriber<Push10001>(new Sub10001
				{
					BranchNo = base.User.BranchNo,
					OpBranchNo = base.User.OpBranchNo,
					OpEntrustWay = base.User.OpEntrustWay,
					Password = base.User.Password,
					UserToken = base.User.UserToken,
					OperatorNo = base.User.OperatorNo,
					FundAccounts = sub_fundaccounts
				}, delegate(IApiRsp rsppush)
				{
					Push10001 push = rsppush as Push10001;
					// Mostly a one-to-one copy. The Futu-prefixed push fields map to generic
					// names, for example FutuCode to Code and FutuEntrustPrice to EntrustPrice.
					DataModel.Rsponse.PushTradeRtn TradeRtn = new DataModel.Rsponse.PushTradeRtn();
					TradeRtn.TopicName = push.TopicName;
					TradeRtn.IssueType = push.IssueType;
					TradeRtn.InitDate = push.InitDate;
					TradeRtn.TraderId = push.TraderId;
					TradeRtn.BrokerId = push.BrokerId;
					TradeRtn.ProdAccount = push.ProdAccount;
					TradeRtn.FundAccount = push.FundAccount;
					TradeRtn.AccessPlatType = push.AccessPlatType;
					TradeRtn.BranchNo = push.BranchNo;
					TradeRtn.Code = push.FutuCode;
					TradeRtn.CodeName = push.FutuName;
					TradeRtn.EntrustStatus = push.EntrustStatus;
					TradeRtn.BusinessAmountTot = push.BusinessAmountTot;
					TradeRtn.EntrustBs = push.EntrustBs;
					TradeRtn.HedgeType = push.HedgeType;
					TradeRtn.FuturesDirection = push.FuturesDirection;
					TradeRtn.EntrustNo = push.EntrustNo;
					TradeRtn.BusinessId = push.BusinessId;
					TradeRtn.BusinessTime = push.BusinessTime;
					TradeRtn.CurrDate = push.CurrDate;
					TradeRtn.CurrTime = push.CurrTime;
					TradeRtn.EntrustAmount = push.EntrustAmount;
					TradeRtn.EntrustPrice = push.FutuEntrustPrice;
					TradeRtn.BusinessPrice = push.FutuBusinessPrice;
					TradeRtn.BusinessAmount = push.BusinessAmount;
					TradeRtn.BusinessFare = push.BusinessFare;
					TradeRtn.BusinessMargin = push.BusinessMargin;
					TradeRtn.CodeType = push.FutucodeType;
					TradeRtn.SerialNo = push.SerialNo;
					TradeRtn.MoneyType = push.MoneyType;
					TradeRtn.BusinessBalance = push.BusinessBalance;
					TradeRtn.ExchangeType = push.ExchangeType;
					TradeRtn.PtinvestAccount = push.PtinvestAccount;
					TradeRtn.OperatorNo = push.OperatorNo;
					TradeRtn.OrganProp = push.OrganProp;
					TradeRtn.ErrorNo = push.ErrorNo;
					TradeRtn.ErrorInfo = push.ErrorInfo;
					TradeRtn.RequestID = push.RequestID;
					TradeRtn.EntrustReference = push.PtEntrustReference;
					TradeRtn.BusinessSerialNo = push.BusinessSerialNo;
					TradeRtn.SessionNo = push.PtSessionNo;
					TradeRtn.EntrustSerialNo = push.EntrustSerialNo;
					TradeRtn.CombiNo = push.CombiNo;
					TradeRtn.DeltaDropIncomeFloat = push.DeltaDropIncomeFloat;
					TradeRtn.DeltaDropIncome = push.DeltaDropIncome;
					Action<DataModel.Rsponse.PushTradeRtn> action = tradeRtn;
					if (action != null)
					{
						action(TradeRtn);
					}
				}, true) <= 0)
				{
					return -1;
				}
			}
			// Exchange status is subscribed once, not per account group, with an empty Sub10012.
			// Its result alone decides between 0 and -1 after the loop.
			if (base.T2Suber.Subscriber<Push10012>(new Sub10012(), delegate(IApiRsp rsppush)
			{
				// A direct cast, so a push of another type raises InvalidCastException instead of
				// being skipped as in the order and risk handlers.
				Push10012 push = (Push10012)rsppush;
				DataModel.Rsponse.RspExchangeStatus RspExchangeStatus = new DataModel.Rsponse.RspExchangeStatus();
				RspExchangeStatus.EnTradeFlag = push.EntradeFlag;
				RspExchangeStatus.ExchStatus = push.ExchStatus;
				RspExchangeStatus.CodeType = push.FutucodeType;
				RspExchangeStatus.ExchangeType = push.ExchangeType;
				RspExchangeStatus.ProductType = push.FutuProductType;
				Action<DataModel.Rsponse.RspExchangeStatus> action = exchStatusRtn;
				if (action != null)
				{
					action(RspExchangeStatus);
				}
			}, true) > 0)
			{
				return 0;
			}
			return -1;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int SubscribeRisk(Action<DataModel.Rsponse.PushRiskRtn> riskRtn)
		{
			if (base.T2Suber == null)
			{
				return -1;
			}
			int num = 0;
			List<string> fundAccountInfo = base.User.GetFundAccountInfo();
			foreach (List<string> fundAccounts in this.SplitFundAccounts(fundAccountInfo, 255))
			{
				num += base.T2Suber.Subscriber<Push10016>(new Sub10016
				{
					FundAccounts = fundAccounts
				}, delegate(IApiRsp rsppush)
				{
					// Non-Push10016 objects are ignored. The mapped fields mirror those of
					// RspRiskWarnningInfo in ReqQryRiskWarnningInfo.
					Push10016 push = rsppush as Push10016;
					if (push != null)
					{
						DataModel.Rsponse.PushRiskRtn PushRiskRtn = new DataModel.Rsponse.PushRiskRtn();
						PushRiskRtn.TraderAccount = push.TraderAccount;
						PushRiskRtn.ExchangeType = push.ExchangeType;
						PushRiskRtn.FutuCode = push.FutuCode;
						PushRiskRtn.FutucodeType = push.FutucodeType;
						PushRiskRtn.FutuRiskId = push.FutuRiskId;
						PushRiskRtn.FutuRiskFlag = push.FutuRiskFlag;
						PushRiskRtn.FutuRiskType = push.FutuRiskType;
						PushRiskRtn.FutuRiskContent = push.FutuRiskContent;
						Action<DataModel.Rsponse.PushRiskRtn> action = riskRtn;
						if (action != null)
						{
							action(PushRiskRtn);
						}
					}
				}, true);
			}
			return 0;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<List<string>> SplitFundAccounts(List<string> fundAccounts, int maxLength)
		{
			// Each account is counted as if followed by a one-character delimiter when the group
			// is joined.
			int separatorLength = 1;
			List<List<string>> groups = new List<List<string>>();
			int currentLength = 0;
			List<string> group = new List<string>();
			foreach (string account in fundAccounts)
			{
				int accountLength = account.Length + separatorLength;
				// Example with maxLength 255 and 12-character accounts costing 13 each: after 19
				// accounts currentLength is 247. The 20th would reach 260, so the 19 are flushed
				// and the 20th starts a new group at 13.
				if (currentLength + accountLength > maxLength)
				{
					// The group is copied before Clear because the same list object is reused for
					// the next group.
					groups.Add(new List<string>(group));
					group.Clear();
					currentLength = 0;
				}
				group.Add(account);
				currentLength += accountLength;
			}
			// The last group is always appended. An empty input yields one empty group, so the
			// subscribe loops still run once with no accounts.
			groups.Add(group);
			return groups;
		}
	}
}
