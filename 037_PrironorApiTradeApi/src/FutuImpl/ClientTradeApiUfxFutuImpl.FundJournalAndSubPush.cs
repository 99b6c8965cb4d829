/*
 * Implements fund, bank-account, journal and option-fund queries and the push subscriptions for a
 * UFX futures trade client. Each query override builds a UFX request, fills account fields from
 * the logged-in user, and sends it through SendRequest. It maps each UFX response onto the
 * platform response type and passes it to the caller's callback with an end-of-batch flag. The
 * journal query pages itself: when a batch ends with a position string, the request goes back into
 * PagingData. CreatSubPushApi stores one deferred subscription action per push kind, each
 * translating raw pushes into platform objects and raising the matching event. It also subscribes
 * two log-only handlers at once, when it is called.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using Prironor.Api.TradeApi.Api;
using Prironor.Api.TradeApi.Extend;
using Prironor.Api.Ufx;
using Prironor.DataModel.EnumType;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Request;
using Prironor.Api.Ufx.Response;

namespace Prironor.Api.TradeApi.FutuImpl
{
	public partial class ClientTradeApiUfxFutuImpl : ClientTradeApi
	{
		/// <summary>
		/// Only RequestID, the error fields and SerialNo are copied back. The mapping assumes every
		/// response is a FundAmountResponse, because the `as` result is used without a null check.
		/// </summary>
		public override void OnRspMoneyQry(ReqamtQry req, Action<RspamtQry, bool> callback)
		{
			ReqFundAmountQry request = new ReqFundAmountQry();
			// A blank Fbzx sends '\0'. A non-blank value must be exactly one character, for
			// example "1" becomes '1', since Convert.ToChar(string) throws FormatException for any
			// other length.
			request.MoneyType = (!string.IsNullOrWhiteSpace(this.comUser.Fbzx)) ? Convert.ToChar(this.comUser.Fbzx) : '\0';
			request.OptFlag = req.OptFlag;
			// NetWorkNo wins when it has non-whitespace text; an empty or all-space NetWorkNo
			// falls back to AccountID. OnRspjourQry repeats the same choice.
			request.FundAccount = ((!string.IsNullOrWhiteSpace(this.comUser.NetWorkNo)) ? this.comUser.NetWorkNo : this.comUser.AccountID);
			SendRequest<RspamtQry>(request, callback, (object response, bool isEnd) => {
				FundAmountResponse rsp = response as FundAmountResponse;
				RspamtQry rspamtQry = new RspamtQry();
				rspamtQry.RequestID = rsp.RequestID;
				rspamtQry.ErrorNo = rsp.ErrorNo;
				rspamtQry.ErrorInfo = rsp.ErrorInfo;
				rspamtQry.SerialNo = rsp.SerialNo;
				callback(rspamtQry, isEnd);
			});
		}

		/// <summary>
		/// Nothing from req is placed on the request. The response carries the bank-account
		/// details, which are copied field by field.
		/// </summary>
		public override void OnRspClientBankacctQry(ReqClientBankacctQry req, Action<RspClientBankacctQry, bool> callback)
		{
			ReqBankAccountQry request = new ReqBankAccountQry();
			SendRequest<RspClientBankacctQry>(request, callback, (object response, bool isEnd) => {
				BankAccountResponse rsp = response as BankAccountResponse;
				RspClientBankacctQry rspClientBankacctQry = new RspClientBankacctQry();
				rspClientBankacctQry.RequestID = rsp.RequestID;
				rspClientBankacctQry.ErrorNo = rsp.ErrorNo;
				rspClientBankacctQry.ErrorInfo = rsp.ErrorInfo;
				rspClientBankacctQry.OpenDate = rsp.OpenDate;
				rspClientBankacctQry.FundAccount = rsp.FundAccount;
				rspClientBankacctQry.MoneyType = rsp.MoneyType;
				rspClientBankacctQry.BankNo = rsp.BankNo;
				rspClientBankacctQry.BankName = rsp.BankName;
				rspClientBankacctQry.BankAccount = rsp.BankAccount;
				rspClientBankacctQry.BkaccountStatus = rsp.BkaccountStatus;
				callback(rspClientBankacctQry, isEnd);
			});
		}

		public override void OnRspjourQry(ReqjourQry req, Action<RspjourQry, bool> callback)
		{
			// The current method is captured so that PagingData can call this same override again
			// for the next page.
			MethodBase methodBase = MethodInfo.GetCurrentMethod() as MethodInfo;
			// These assignments change the caller's req object itself. A re-queued page reuses
			// that instance and sets these fields again.
			req.BranchNo = base.User.BranchNo;
			req.FundAccount = ((!string.IsNullOrWhiteSpace(this.comUser.NetWorkNo)) ? this.comUser.NetWorkNo : this.comUser.AccountID);
			// This SendRequest overload also passes rspInfo and requestId, so error and id values
			// exist even when response is null.
			SendRequest<RspjourQry>(req, callback, delegate(RspInfo rspInfo, object response, int requestId, bool isEnd)
			{
				JournalQueryResponse rsp = response as JournalQueryResponse;
				RspjourQry rspjourQry = new RspjourQry();
				rspjourQry.ErrorNo = rspInfo.ErrorNo;
				rspjourQry.ErrorInfo = rspInfo.ErrorInfo;
				rspjourQry.RequestID = requestId;
				// flag is the end marker reported to the caller. It starts as isEnd but may be
				// cleared below when another page is requested.
				bool flag = isEnd;
				if (response != null)
				{
					rspjourQry.ErrorNo = rsp.ErrorNo;
					rspjourQry.ErrorInfo = rsp.ErrorInfo;
					rspjourQry.BusinessDate = rsp.BusinessDate;
					rspjourQry.SerialNo = rsp.SerialNo;
					rspjourQry.BusinessFlag = rsp.BusinessFlag;
					rspjourQry.BusinessName = rsp.BusinessName;
					rspjourQry.OccurBalance = rsp.OccurBalance;
					rspjourQry.PostBalance = rsp.PostBalance;
					rspjourQry.MoneyType = rsp.MoneyType;
					rspjourQry.Remark = rsp.Remark;
					rspjourQry.EntrustBs = rsp.EntrustBs;
					rspjourQry.OccurAmount = rsp.OccurAmount;
					rspjourQry.ExchangeType = rsp.ExchangeType;
					// A blank stock account in the row is replaced by the login account ID.
					rspjourQry.StockAccount = (string.IsNullOrWhiteSpace(rsp.StockAccount) ? base.User.AccountID : rsp.StockAccount);
					rspjourQry.StockCode = rsp.StockCode;
					rspjourQry.StockName = rsp.StockName;
					rspjourQry.BusinessPrice = rsp.BusinessPrice;
					rspjourQry.BusinessTime = rsp.BusinessTime;
					rspjourQry.AssetProp = rsp.AssetProp;
					rspjourQry.PositionStr = rsp.PositionStr;
					rspjourQry.BankNo = rsp.BankNo;
					rspjourQry.BeforBalance = rsp.BeforBalance;
					// Paging is decided only on the last row of a batch. Earlier rows pass isEnd
					// through unchanged.
					if (isEnd)
					{
						// A non-empty PositionStr means more rows exist. req carries it into the
						// next call, the same callback is queued, and the caller is told false so
						// it keeps waiting. An empty PositionStr ends the series with true.
						if (!string.IsNullOrEmpty(rsp.PositionStr))
						{
							flag = false;
							req.PositionStr = rsp.PositionStr;
							PagingData.GetInstance().EnterQueue(this, methodBase, req, callback);
						}
						else
						{
							flag = true;
						}
					}
				}
				// The callback runs even when response is null, in which case the result holds
				// only rspInfo's error values and requestId.
				callback(rspjourQry, flag);
			});
		}

		public override void OnRspOptFundQry(ReqOptFundQry req, Action<RspOptFundQry, bool> callback)
		{
			// EntrustWay is fixed at '7', and req is not read. Only FetchBalance is copied back
			// from the response.
			ReqOptionFundQry request = new ReqOptionFundQry
			{
				EntrustWay = '7'
			};
			SendRequest<RspOptFundQry>(request, callback, (object response, bool isEnd) => {
				OptionFundResponse rsp = response as OptionFundResponse;
				RspOptFundQry rspOptFundQry = new RspOptFundQry();
				rspOptFundQry.RequestID = rsp.RequestID;
				rspOptFundQry.ErrorNo = rsp.ErrorNo;
				rspOptFundQry.ErrorInfo = rsp.ErrorInfo;
				rspOptFundQry.FetchBalance = rsp.FetchBalance;
				callback(rspOptFundQry, isEnd);
			});
		}

		/// <summary>
		/// Each entry is stored here and not run; assigning by key replaces any earlier action for
		/// that key. The Action's object argument is ignored by every delegate below.
		/// </summary>
		protected override void CreatSubPushApi(Dictionary<EnumSubPushApiImpl, Action<object>> subPushApi)
		{
			// Sends a PushType 'C' subscription as function "33101", logs the reply, then
			// registers a push handler on _conn.
			subPushApi[EnumSubPushApiImpl.SubPushEvtTrade] = delegate
			{
				ReqSubcriber nreq = new ReqSubcriber
				{
					PushType = 'C',
					PushFlag = 'B',
					FundAccount = base.User.AccountID,
					UserType = 'O',
					UserToken = base.User.UserToken,
					BranchNo = base.User.BranchNo
				};
				new ReqCommon().SetSpecialData(nreq, "33101", "报单响应订阅");
				nreq.SendAndReceived<RspSubcriber>(_conn, delegate(object rsp)
				{
					RspSubcriber rspSubcriber2 = rsp as RspSubcriber;
					// Any non-zero ErrorNo is logged as an error. Success logs the branch, fund
					// account and token that were sent.
					if (rspSubcriber2.ErrorNo != 0)
					{
						NLogger.LogSysError("订阅响应信息出错：" + rspSubcriber2.ErrorNo + ": " + rspSubcriber2.ErrorInfo);
					}
					else
					{
						NLogger.LogSysInfo(string.Format("发送响应信息订阅成功，<< OC:{0},FA:{1},UT:{2}", nreq.BranchNo, nreq.FundAccount, nreq.UserToken));
					}
				});
				nreq.SubscribeWithNoUnRigist(_conn, delegate(object rspobj)
				{
					// Objects that are not Push33101 are ignored.
					Push33101 rpush = rspobj as Push33101;
					if (rpush != null)
					{
						// A push of type 'B' is treated as a trade return; every other type is
						// treated as an order return.
						if (rpush.PushType == 'B')
						{
							UfxPushTradeRtn traRtn = rpush.TraRtn;
							PushTradeRtn rtn = ((traRtn != null) ? TransformData.TransformUfx(traRtn) : null);
							if (rtn != null)
							{
								// The fund account on the event always becomes the login account,
								// whatever the push carried.
								rtn.FundAccount = User.AccountID;
								tradeRtn?.Invoke(rtn);
							}
						}
						else
						{
							UfxPushOrderRtn cb = rpush.OrdRtn;
							PushOrderRtn rtn = ((cb != null) ? TransformData.TransformUfx(cb) : null);
							if (rtn != null)
							{
								rtn.FundAccount = User.AccountID;
								orderRtn?.Invoke(rtn);
							}
						}
					}
				});
			};
			subPushApi[EnumSubPushApiImpl.SubPushNoticeMessage] = delegate
			{
				// Uses PushType 'F', the same as the exchange-status subscription. The handler
				// accepts only Push33113 objects and casts MessageType to char for Type.
				ReqSubcriber ReqSub = new ReqSubcriber
				{
					PushType = 'F',
					PushFlag = 'B',
					FundAccount = base.User.AccountID,
					UserType = 'O',
					UserToken = base.User.UserToken,
					BranchNo = base.User.BranchNo
				};
				new ReqCommon().SetSpecialData(ReqSub, "33101", "完整公告响应订阅");
				ReqSub.SendAndReceived<RspSubcriber>(_conn, delegate(object rsp)
				{
					RspSubcriber rspSubcriber = rsp as RspSubcriber;
					if (rspSubcriber.ErrorNo != 0)
					{
						NLogger.LogSysError("订阅响应信息出错：" + rspSubcriber.ErrorNo + ": " + rspSubcriber.ErrorInfo);
					}
					else
					{
						NLogger.LogSysInfo(string.Format("发送响应信息订阅成功，<< OC:{0},FA:{1},UT:{2}", ReqSub.BranchNo, ReqSub.FundAccount, ReqSub.UserToken));
					}
				});
				ReqSub.SubscribeWithNoUnRigist(_conn, delegate(object rspobj)
				{
					Push33113 rpush = rspobj as Push33113;
					if (rpush != null)
					{
						RspClientNotice o = new RspClientNotice
						{
							FundAccount = rpush.FundAccount,
							Type = (char)rpush.MessageType,
							Title = rpush.MessageTitle,
							Content = rpush.Content,
							Date = rpush.InitDate,
							Time = rpush.UpdateTime
						};
						noticeRtn?.Invoke(o);
					}
				});
			};
			subPushApi[EnumSubPushApiImpl.SubPushExchangeStatus] = delegate
			{
				// Market is set to -1 on this request. The push handler below casts directly to
				// Push33118, so any other object type throws InvalidCastException.
				SubI33118 nreq1 = new SubI33118
				{
					PushType = 'F',
					PushFlag = 'B',
					FundAccount = base.User.AccountID,
					UserType = 'O',
					UserToken = base.User.UserToken,
					BranchNo = base.User.BranchNo,
					Market = -1
				};
				new ReqCommon().SetSpecialData(nreq1, "33101", "交易所状态订阅");
				nreq1.SendAndReceived<RspSubcriber>(_conn, delegate(object rsp)
				{
					RspSubcriber rspSubcriber2 = rsp as RspSubcriber;
					// A null reply is logged as an error with only the message prefix; otherwise
					// the code and text are appended.
					if (rspSubcriber2 == null || rspSubcriber2.ErrorNo != 0)
					{
						string text = "订阅响应信息出错：";
						if (rspSubcriber2 != null)
						{
							text = text + rspSubcriber2.ErrorNo + ": " + rspSubcriber2.ErrorInfo;
						}
						NLogger.LogSysError(text);
					}
					else
					{
						NLogger.LogSysInfo(string.Format("发送交易所状态信息订阅成功，<< OC:{0},FA:{1},UT:{2}", nreq1.BranchNo, nreq1.FundAccount, nreq1.UserToken));
					}
				});
				nreq1.SubscribeWithNoUnRigist(_conn, delegate(object rspobj)
				{
					Push33118 push = (Push33118)rspobj;
					RspExchangeStatus rspExchangeStatus = new RspExchangeStatus
					{
						EnTradeFlag = push.EnTradeFlag,
						ExchStatus = push.ExchStatus,
						Code = push.FutuCode,
						CodeType = push.FutuCodeType,
						ExchangeType = push.FutuExchType,
						ProductType = push.FutuProductType
					};
					// Known code types are translated through CodeTypeMap; unmapped values pass
					// through unchanged.
					if (CodeTypeMap.ContainsKey(rspExchangeStatus.CodeType))
					{
						rspExchangeStatus.CodeType = CodeTypeMap[rspExchangeStatus.CodeType];
					}
					this.exchStatusRtn?.Invoke(rspExchangeStatus);
				});
			};
			subPushApi[EnumSubPushApiImpl.SubPushRtnExercise] = delegate
      {
        // Registers a PushType 'A' handler with no subscribe-and-reply step first.
        new ReqSubcriber
        {
          PushType = 'A',
          PushFlag = 'B',
          FundAccount = base.User.AccountID,
          UserType = 'O',
          UserToken = base.User.UserToken,
          BranchNo = base.User.BranchNo
        }.SubscribeWithNoUnRigist(_conn, delegate(object push)
				{
					// OptExecOrder may be null. Every field then falls back through ?. to null,
					// '\0', 0 or 0.0. For example, a push with no OptExecOrder yields
					// ExerciseOrderSysID null and OrderVolume 0.
					Push33110 push2 = (Push33110)push;
					RspExpireSerialQry rspExpireSerialQry = new RspExpireSerialQry();
					rspExpireSerialQry.AccountID = push2.OptExecOrder?.FundAccount;
					rspExpireSerialQry.ErrorInfo = push2.OptExecOrder?.ErrorMessage;
					rspExpireSerialQry.ErrorMsg = push2.ErrorInfo;
					rspExpireSerialQry.ErrorNo = push2.ErrorNo;
					rspExpireSerialQry.ExchangeID = push2.OptExecOrder?.FutuExchType;
					UfxPushExecRtn optExecOrder = push2.OptExecOrder;
					rspExpireSerialQry.ExerciseOrderSysID = (optExecOrder?.ExerciseNo.ToString());
					rspExpireSerialQry.ExerciseRef = push2.OptExecOrder?.ExerciseReference;
					rspExpireSerialQry.ExerciseType = push2.OptExecOrder?.ApplyFlag ?? '\0';
					rspExpireSerialQry.HedgeType = push2.OptExecOrder?.HedgeType ?? '\0';
					rspExpireSerialQry.InsertDate = push2.OptExecOrder?.InitDate ?? 0;
					rspExpireSerialQry.InsertTime = push2.OptExecOrder?.ExerciseTime ?? 0;
					rspExpireSerialQry.InstrumentID = push2.OptExecOrder?.FutuCode;
					rspExpireSerialQry.OrderStatus = push2.OptExecOrder?.EntrustStatus ?? '\0';
					rspExpireSerialQry.OrderVolume = push2.OptExecOrder?.ApplyAmount ?? 0;
					rspExpireSerialQry.SessionID = push2.OptExecOrder?.SessionNo ?? 0;
					// PositionDirection is always a space; no push field supplies it.
					rspExpireSerialQry.PositionDirection = ' ';
					rspExpireSerialQry.FrozenMargin = push2.OptExecOrder?.ExecPreFrozenMargin ?? 0.0;
					rspExpireSerialQry.FrozenCommission = push2.OptExecOrder?.ExecPreFrozenFare ?? 0.0;
					this.RtnExerciseField?.Invoke(rspExpireSerialQry);
				});
			};
			subPushApi[EnumSubPushApiImpl.SubPushRspExercise] = delegate
      {
        // PushType '9' pushes are mapped from Push33106 fields. ExerciseOrderSysID comes from
        // ArbitCode and ExerciseType from CombDirection.
        new ReqSubcriber
        {
          PushType = '9',
          PushFlag = 'B',
          FundAccount = base.User.AccountID,
          UserType = 'O',
          UserToken = base.User.UserToken,
          BranchNo = base.User.BranchNo
        }.SubscribeWithNoUnRigist(_conn, delegate(object push)
				{
					Push33106 push2 = (Push33106)push;
					RspExpireSerialQry rspExpireSerialQry = new RspExpireSerialQry();
					rspExpireSerialQry.AccountID = push2.FundAccount;
					rspExpireSerialQry.ErrorInfo = push2.ErrorInfo;
					rspExpireSerialQry.ErrorMsg = push2.ErrorMessage;
					rspExpireSerialQry.ErrorNo = push2.ErrorNo;
					rspExpireSerialQry.ExchangeID = push2.FutuExchType;
					rspExpireSerialQry.ExerciseOrderSysID = push2.ArbitCode;
					rspExpireSerialQry.ExerciseRef = push2.EntrustReference;
					rspExpireSerialQry.ExerciseType = push2.CombDirection;
					rspExpireSerialQry.HedgeType = push2.HedgeType;
					rspExpireSerialQry.InsertDate = push2.InitDate;
					rspExpireSerialQry.InsertTime = push2.EntrustTime;
					rspExpireSerialQry.InstrumentID = push2.FutuCode;
					rspExpireSerialQry.OrderStatus = push2.EntrustStatus;
					rspExpireSerialQry.OrderVolume = push2.EntrustAmount;
					rspExpireSerialQry.SessionID = push2.SessionNo;
					// Raises the same RtnExerciseField event as the PushType 'A' handler, so
					// listeners receive both kinds through one event.
					this.RtnExerciseField?.Invoke(rspExpireSerialQry);
				});
			};
			// Runs at once when CreatSubPushApi is called, separate from the stored actions. It
			// registers another handler for PushType 'A' on _conn.
			ReqSubcriber execRtnReq = new ReqSubcriber
			{
				PushType = 'A',
				PushFlag = 'B',
				FundAccount = base.User.AccountID,
				UserType = 'O',
				UserToken = base.User.UserToken,
				BranchNo = base.User.BranchNo
			};
			// Only RspSubcriber objects are logged; anything else returns at once. Failure and
			// success are both logged at info level.
			execRtnReq.SubscribeWithNoUnRigist(_conn, delegate(object rspobj)
			{
				RspSubcriber rspSubcriber = rspobj as RspSubcriber;
				if (rspSubcriber == null) return;
				if (rspSubcriber.ErrorNo != 0)
				{
					NLogger.LogSysInfo("Subscribe Failed, Code: " + rspSubcriber.ErrorNo + ", Msg: " + rspSubcriber.ErrorInfo);
				}
				else
				{
					NLogger.LogSysInfo("Subscribe : " + rspSubcriber.SubscribeResult + ":" + rspSubcriber.ResultInfo);
				}
			});
			// Mirrors the block above for PushType '9', using the same log-only handler.
			ReqSubcriber execRspReq = new ReqSubcriber
			{
				PushType = '9',
				PushFlag = 'B',
				FundAccount = base.User.AccountID,
				UserType = 'O',
				UserToken = base.User.UserToken,
				BranchNo = base.User.BranchNo
			};
			execRspReq.SubscribeWithNoUnRigist(_conn, delegate(object rspobj)
			{
				RspSubcriber rspSubcriber = rspobj as RspSubcriber;
				if (rspSubcriber == null) return;
				if (rspSubcriber.ErrorNo != 0)
				{
					NLogger.LogSysInfo("Subscribe Failed, Code: " + rspSubcriber.ErrorNo + ", Msg: " + rspSubcriber.ErrorInfo);
				}
				else
				{
					NLogger.LogSysInfo("Subscribe : " + rspSubcriber.SubscribeResult + ":" + rspSubcriber.ResultInfo);
				}
			});
		}
	}
}
