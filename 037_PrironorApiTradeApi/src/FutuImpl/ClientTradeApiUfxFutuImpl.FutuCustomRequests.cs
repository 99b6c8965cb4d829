/*
 * Sends futures-specific requests (bank and fund transfers, settlement bills, swaps, option
 * exercise, quote requests and answers, combination codes, holding details and fee parameters) and
 * maps each reply back to a data-model response. Each public override fills a typed UFX request
 * object from two sources: the caller's req and the session values read from User. It then wraps
 * that object in a RequestHelper together with a mapping lambda and runs it through
 * communicationHelper, returning the int that Execute yields. The lambda reports a null message as
 * callback(null, false). Otherwise it casts the message to the matching Rsp type, copies its
 * fields into a new data-model object and forwards isReq unchanged. Several replies carry
 * identifiers that other requests here send, such as InquiryId, ConfirmId, SessionNo, SerialNo and
 * ArbitCode.
 */
using System;
using Prironor.DataModel.Rsponse;
using Prironor.Api.Ufx.Request;
using Prironor.Log.Loggers;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Response;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.TradeApi.FutuImpl.Tools.Query;
using System.Diagnostics;
using Prironor.Api.TradeApi.Api;
using Prironor.Api.TradeApi.Sf.Tools.Query;
using Prironor.Common.Extend;
using Prironor.Api.Ufx.Request.HqRequest;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Api.Ufx.Response.HqResponse;

namespace Prironor.Api.TradeApi.FutuImpl {
	public partial class ClientTradeApiUfxFutuImpl : ClientTradeApi {
		#region 期货自定义接口
		/// <summary>
		/// Sends a bank transfer built from two sources: the account credentials in User, and the
		/// amount, direction, currency and both passwords in req. The returned int is whatever
		/// RequestHelper.Execute gives for the dispatched request, not a transfer result; the
		/// result only arrives later through callback.
		/// </summary>
		public override int ReqBankTransfer(Prironor.DataModel.Request.ReqBankTransfer req, Action<RspBankTransfer, bool> callback) {
			// Every other request in this class passes -1 for both trailing helper arguments. This
			// one passes User.SysnodeId as the first, so it is the only request here whose helper
			// receives a value taken from the session.
			return new RequestHelper<Req332200, Rsp332200>(new Req332200 {
				RequestID = req.RequestID,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				BranchNo = User.BranchNo,
				FundAccount = User.AccountID,
				Password = User.Password,
				UserToken = User.UserToken,
				MoneyType = req.MoneyType,
				BankNo = req.BankNo,
				TransferDirection = req.TransferDirection,
				OccurBalance = req.OccurBalance,
				FundPassword = req.FundPassword,
				BankPassword = req.BankPassword,
				remark = req.remark,
			}, (pMsg,isReq)=>{

				// A null message is reported as callback(null, false) and nothing is mapped, so
				// callers must test the response for null before reading its fields. Every method
				// below handles a null message the same way.
				if (pMsg == null){
					callback(null, false);
					return;
				}

				// The direct cast throws InvalidCastException if the helper hands over anything
				// other than an Rsp332200. The RequestHelper type arguments and this cast must
				// therefore be changed together.
				var res = (Rsp332200)pMsg;
				var rsp = new RspBankTransfer();
                // Fields are copied one at a time, so a field added to Rsp332200 stays invisible
                // to callers until a matching line is added here. RequestID comes from the reply,
                // which lets the caller pair it with the req.RequestID it sent.
                rsp.RequestID = res.RequestID;
				rsp.Balance = res.Balance;
				rsp.ClientId = res.ClientId;
				rsp.DrawerDirection = res.DrawerDirection;
				rsp.FundAccount = res.FundAccount;
				rsp.FundBalance = res.FundBalance;
				rsp.MoneyType = res.MoneyType;
				rsp.OccurBalance = res.OccurBalance;
				rsp.OpStation = res.OpStation;
				rsp.OrderId = res.OrderId;
				// isReq is forwarded exactly as the helper supplied it; only the null branch above
				// forces it to false.
				callback(rsp, isReq);
			}, User.SysnodeId, -1).Execute(communicationHelper);
		}

		/// <summary>
		/// Builds the system login request from just the request ID and the two operator fields of
		/// User. No account, password or token is sent, so the result does not depend on those
		/// session values.
		/// </summary>
		public override int ReqSysLogin(Prironor.DataModel.Request.ReqSysLogin req, Action<RspSysLogin, bool> callback)
		{
			return new RequestHelper<Req330000, Rsp330000>(new Req330000
			{
				RequestID = req.RequestID,
				OpBranchNo = User.OpBranchNo, OpEntrustWay = User.OpEntrustWay,
			}, (pMsg, isReq) =>
			{
				if (pMsg == null)
				{
					callback(null, false);
					return;
				}

				// Same cast pattern as above, tied to the Rsp330000 type argument of this helper.
				var res = (Rsp330000) pMsg;
				var rsp = new RspSysLogin();
			    rsp.RequestID = res.RequestID;
				rsp.AutoTax = res.AutoTax;
				rsp.CommPhaseNo = res.CommPhaseNo;
				rsp.ExchangeDate = res.ExchangeDate;
				rsp.ExchangeDate1 = res.ExchangeDate1;
				rsp.ExchangeDate2 = res.ExchangeDate2;
				rsp.ExchangeDateFlag = res.ExchangeDateFlag; //交易日期设置状态
				rsp.ExchangeTime = res.ExchangeTime; //交易时间
				rsp.ExchangeTimeFlag = res.ExchangeTimeFlag;//时间设置状态
				rsp.FileIntfAcceptType = res.FileIntfAcceptType;
				rsp.LanguageType = res.LanguageType;
				rsp.LastUpdateTime = res.LastUpdateTime;
				rsp.OpStation = res.OpStation;
				rsp.SrvChannel = res.SrvChannel;
				rsp.SrvRecvSn = res.SrvRecvSn;
				rsp.UpdateVersionFlag = res.UpdateVersionFlag;
				rsp.RepairReason = res.RepairReason;
				rsp.UpdateType = res.UpdateType;
				rsp.UpdateAddress = res.UpdateAddress;
                // The trading-date, time and update fields reach RspSysLogin exactly as the server
                // sent them, with no parsing or validation in between.
                rsp.ExchangeMethod = res.ExchangeMethod;
                callback(rsp, isReq);
			}, -1, -1).Execute(communicationHelper);
		}
		/// <summary>
		/// 期货交易所查询
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		public override int ReqExchangeQry(Prironor.DataModel.Request.ReqExchangeQry req, Action<RspFutuExchangeQry, bool> callback) {
			// Like ReqSysLogin, this sends only the operator fields and no account credentials.
			// req.ExchangeType goes out unchanged, whereas ReqExecOrderAction first converts it
			// with Util.ExchangeIdToServer.
			return new RequestHelper<Req338314, Rsp338314>(new Req338314
			{
				RequestID = req.RequestID,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
                FutuExchType = req.ExchangeType,
			}, (pMsg, isReq) =>
			{
				if (pMsg == null)
				{
					callback(null, false);
					return;
				}

				var res = (Rsp338314) pMsg;
				var rsp = new RspFutuExchangeQry();
			    rsp.RequestID = res.RequestID;
				rsp.CheckDirection = res.CheckDirection; //校验方向：A 前检查
				rsp.ClosingPriorityLabel = res.ClosingPriorityLabel;
				rsp.ExchangeId = res.ExchangeId;
				rsp.FutuMaxPositionLabel = res.FutuMaxPositionLabel;
				rsp.FutuOrderMaxVolume = res.FutuOrderMaxVolume;
				rsp.FutuOrderMinVolume = res.FutuOrderMinVolume;
				rsp.FutuType = res.FutuType;//期货交易所类型：0：商品期货   1：金融期货   2：期权
				rsp.HoldMaxPositionLabel = res.HoldMaxPositionLabel;
				rsp.HoldMaxTradeFlag = res.HoldMaxTradeFlag;
				rsp.OrderPriceComparation = res.OrderPriceComparation;
				rsp.OrderPriceDifference = res.OrderPriceDifference;
				rsp.PriceLimit = res.PriceLimit;
				rsp.PriceLimitLabel = res.PriceLimitLabel;
				rsp.SortOrder = res.SortOrder;
				rsp.TodayAbortValue = res.TodayAbortValue;
				// The reply field TodayPriorityLabel is stored under the data-model name
				// TodayPriorityLevel, so a search for one name will not find the other.
				rsp.TodayPriorityLevel = res.TodayPriorityLabel;
				callback(rsp, isReq);
			}, -1, -1).Execute(communicationHelper);
		}
		/// <summary>
		/// 结算单信息查询
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		public override int ReqBillInfoQry(Prironor.DataModel.Request.ReqBillInfoQry req, Action<RspBillInfoQry, bool> callback) {
			// The date range, currency, total type and language come from req and are forwarded
			// unchecked. BeginDate is never compared with EndDate, and an empty range is simply
			// passed on.
			return new RequestHelper<Req339851, Rsp339851>(new Req339851 
            {
				RequestID = req.RequestID,
				UserToken = User.UserToken,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				BranchNo = User.BranchNo,
				FundAccount = User.AccountID,
				Password = User.Password,
				BeginDate = req.BeginDate,
				EndDate = req.EndDate,
				MoneyType = req.MoneyType,
				TotalType = req.TotalType,
				LanguageType = req.LanguageType,
			}, (pMsg, isReq) =>
			{
				if (pMsg == null)
				{
					callback(null, false);
					return;
				}

				var res = (Rsp339851) pMsg;
				var rsp = new RspBillInfoQry();
			    rsp.RequestID = res.RequestID;
				rsp.AccountType = res.AccountType;
				rsp.AccruedInterest = res.AccruedInterest;
				rsp.BankName = res.BankName;
				rsp.BeginDate = res.BeginDate;
				// BillInfo is handed over as a single field; no splitting or formatting of the
				// bill text happens here.
				rsp.BillInfo = res.BillInfo;
				rsp.BillType = res.BillType;
				rsp.BranchNo = res.BranchNo;
				rsp.BusinessName = res.BusinessName;
				rsp.BusinessType = res.BusinessType;
				rsp.ComeFrom = res.ComeFrom;
				rsp.ContractType = res.ContractType;
				rsp.CurrBalance = res.CurrBalance;
				rsp.DepartmentType = res.DepartmentType;
				rsp.DoneDate = res.DoneDate;
				rsp.Drawable = res.Drawable;
				rsp.EndDate = res.EndDate;
				rsp.ExchangeType = res.ExchangeType;
				rsp.FundAccount = res.FundAccount;
				rsp.FutuCode = res.FutuCode;
				rsp.FutuEntrustAmount = res.FutuEntrustAmount;
				rsp.FutuEntrustBs = res.FutuEntrustBs;
				rsp.FutuExchangeFee = res.FutuExchangeFee;
				rsp.FutuMatchType = res.FutuMatchType;
				rsp.FutuPrice = res.FutuPrice;
				rsp.FutuProductType = res.FutuProductType;
				rsp.FutuReportBs = res.FutuReportBs;
				rsp.FutuSortId = res.FutuSortId;
				rsp.FutuTradeAmount = res.FutuTradeAmount;
				rsp.FutuTradeFee = res.FutuTradeFee;
				rsp.FutuUnitCode = res.FutuUnitCode;
				rsp.FuturesAccount = res.FuturesAccount;
				rsp.HedgeType = res.HedgeType;
				rsp.Interest = res.Interest;
				rsp.LanguageType = res.LanguageType;
				rsp.LastBalance = res.LastBalance;
				rsp.MoneyType = res.MoneyType;
				rsp.MsgType = res.MsgType;
				rsp.OccurBalance = res.OccurBalance;
				rsp.OccurTime = res.OccurTime;
				rsp.OpBranchNo = res.OpBranchNo;
				rsp.OpStation = res.OpStation;
				rsp.OrderId = res.OrderId;
				rsp.ReportNo = res.ReportNo;
				// RequestNum comes from the reply even though the request built above never sets
				// one.
				rsp.RequestNum = res.RequestNum;
				rsp.ReversedFlag = res.ReversedFlag;
				rsp.TotalType = res.TotalType;
				callback(rsp, isReq);
			}, -1, -1).Execute(communicationHelper);
		}
		/// <summary>
		/// 结算单确定
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		public override int ReqBillInfoConfirm(Prironor.DataModel.Request.ReqBillInfoConfirm req, Action<RspBillInfoConfirm, bool> callback) {
			// The confirmation carries no date, bill identifier or currency. Its only
			// account-specific inputs are the User credentials, so req contributes just its
			// RequestID.
			return new RequestHelper<Req331851, Rsp331851>(new Req331851 {
				RequestID = req.RequestID,
				UserToken = User.UserToken,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				BranchNo = User.BranchNo,
				FundAccount = User.AccountID,
				Password = User.Password,
			}, (pMsg, isReq) =>
			{
				if (pMsg == null)
				{
					callback(null, false);
					return;
				}

				var res = (Rsp331851) pMsg;
				var rsp = new RspBillInfoConfirm();
			    rsp.RequestID = res.RequestID;
				// BillMessage is passed to the caller exactly as the server returned it.
				rsp.BillMessage = res.BillMessage;
				rsp.FundAccount = res.FundAccount;
				rsp.MoneyType = res.MoneyType;
				rsp.OpStation = res.OpStation;
				callback(rsp, isReq);
			}, -1, -1).Execute(communicationHelper);
		}

		/// <summary>
		/// Queries account figures for one QueryDate and currency taken from req, together with the
		/// session credentials.
		/// </summary>
		public override int ReqHisTradingAccountQry(Prironor.DataModel.Request.ReqHisTradingAccountQry req, Action<RspFutuHisTradingAccountQry, bool> callback)
		{
			return new RequestHelper<Req339854, Rsp339854>(new Req339854
			{
				RequestID = req.RequestID,
				UserToken = User.UserToken,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				BranchNo = User.BranchNo,
				FundAccount = User.AccountID,
				Password = User.Password,
				QueryDate = req.QueryDate,
				MoneyType = req.MoneyType
			}, (pMsg, isReq) =>
			{
				if (pMsg == null)
				{
					callback(null, false);
					return;
				}

				var res = (Rsp339854) pMsg;
				var rsp = new RspFutuHisTradingAccountQry();
			    rsp.RequestID = res.RequestID;
				// Balances, profit and loss, and asset values are copied without conversion or
				// rounding.
				rsp.Balance = res.Balance;
				rsp.ClosePl = res.ClosePl;
				rsp.CurrBalance = res.CurrBalance;
				rsp.FundAccount = res.FundAccount;
				rsp.FundBalance = res.FundBalance;
				rsp.Incoming = res.Incoming;
				rsp.LastBalance = res.LastBalance;
				rsp.LastMarketValue = res.LastMarketValue;
				rsp.LastTotalAsset = res.LastTotalAsset;
				rsp.MarketValue = res.MarketValue;
				rsp.MoneyType = res.MoneyType;
				// QueryDate is taken from the reply, not from req, so it shows the date the server
				// actually answered for.
				rsp.QueryDate = res.QueryDate;
				rsp.Risk = res.Risk;
				callback(rsp, isReq);
			}, -1, -1).Execute(communicationHelper);
		}

		/// <summary>
		/// RequestNum and PositionStr come from req and are echoed back in the reply next to
		/// CodeList, so the caller sees which slice of results it received.
		/// </summary>
		public override int ReqHighSidePrefercodeQry(Prironor.DataModel.Request.ReqHighSidePreferFutucodeQry req, Action<RspHighSidePreferFutucodeQry, bool> callback)
		{
			return new RequestHelper<Req338331, Rsp338331>(new Req338331
			{
				RequestID = req.RequestID,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				BranchNo = User.BranchNo,
				FundAccount = User.AccountID,
				Password = User.Password,
				UserToken = User.UserToken,
				RequestNum = req.RequestNum,
				PositionStr = req.PositionStr,
			}, (pMsg, isReq) =>
			{
				if (pMsg == null)
				{
					callback(null, false);
					return;
				}

				var res = (Rsp338331) pMsg;
				var rsp = new RspHighSidePreferFutucodeQry();
			    rsp.RequestID = res.RequestID;
				rsp.RequestNum = res.RequestNum;
				rsp.PositionStr = res.PositionStr;
				rsp.CodeList = res.CodeList;
				callback(rsp, isReq);
			}, -1, -1).Execute(communicationHelper);
		}

		/// <summary>
		/// req contributes only its RequestID; every other field is a session value from User.
		/// </summary>
		public override int QryClientNotice(Prironor.DataModel.Request.ReqClientNotice req, Action<RspClientNotice, bool> callback)
		{
			return new RequestHelper<Req338422, Rsp338422>(new Req338422
			{
				RequestID = req.RequestID,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				BranchNo = User.BranchNo,
				FundAccount = User.AccountID,
				Password = User.Password,
				UserToken = User.UserToken,
			}, (pMsg, isReq) =>
			{
				if (pMsg == null)
				{
					callback(null, false);
					return;
				}

				// The risk label and its description are copied as separate fields; no lookup from
				// one to the other happens here.
				var res = (Rsp338422) pMsg;
				var rsp = new RspClientNotice();
			    rsp.RequestID = res.RequestID;
				rsp.FundAccount = res.FundAccount;
				rsp.InventoryBalance = res.InventoryBalance;
				rsp.NoticeReason = res.NoticeReason;
				rsp.OpStation = res.OpStation;
				rsp.RiskLabel = res.RiskLabel;
				rsp.RiskLabelDesc = res.RiskLabelDesc;
				callback(rsp, isReq);
			}, -1, -1).Execute(communicationHelper);
		}

		/// <summary>
		/// Only AskBalance comes from req. FuswapType and FuswapFlag are fixed character constants,
		/// so callers cannot choose them, and ReqSwapQry reports both fields back for each record.
		/// </summary>
		public override int ReqSwapAction(Prironor.DataModel.Request.ReqSwapAction req, Action<RspSwapAction, bool> callback)
		{
			return new RequestHelper<Req338423, Rsp338423>(new Req338423
			{
				RequestID = req.RequestID,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				BranchNo = User.BranchNo,
				FundAccount = User.AccountID,
				Password = User.Password,
				UserToken = User.UserToken,
				AskBalance = req.AskBalance,
				FuswapType = '3',
				FuswapFlag = '1',
			}, (pMsg, isReq) =>
			{
				if (pMsg == null)
				{
					callback(null, false);
					return;
				}

				var res = (Rsp338423) pMsg;
				var rsp = new RspSwapAction();
			    rsp.RequestID = res.RequestID;
				rsp.Abstract = res.Abstract;
				rsp.FuswapDirectionApply = res.FuswapDirectionApply;
				rsp.FuswapId = res.FuswapId;
				rsp.OccurBalance = res.OccurBalance;
				rsp.OccurTime = res.OccurTime;
				rsp.OpStation = res.OpStation;
				rsp.ReportNo = res.ReportNo;
				callback(rsp, isReq);
			}, -1, -1).Execute(communicationHelper);
		}

		/// <summary>
		/// Apart from RequestID, no filter is taken from req; the query depends only on the account
		/// credentials in User.
		/// </summary>
		public override int ReqSwapQry(Prironor.DataModel.Request.ReqSwapQry req, Action<RspSwapQry, bool> callback)
		{
			return new RequestHelper<Req338424, Rsp338424>(new Req338424
			{
				RequestID = req.RequestID,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				BranchNo = User.BranchNo,
				FundAccount = User.AccountID,
				Password = User.Password,
				UserToken = User.UserToken,
			}, (pMsg, isReq) =>
			{
				if (pMsg == null)
				{
					callback(null, false);
					return;
				}

				var res = (Rsp338424) pMsg;
				var rsp = new RspSwapQry();
				rsp.RequestID = res.RequestID;
                rsp.Abstract = res.Abstract;
				rsp.AllowCancel = res.AllowCancel;
				rsp.FuswapDirectionApply = res.FuswapDirectionApply;
				rsp.FuswapFlag = res.FuswapFlag;
				rsp.FuswapType = res.FuswapType;
				rsp.MoneyType = res.MoneyType;
				rsp.OccurBalance = res.OccurBalance;
				rsp.ReportNo = res.ReportNo;
				// SerialNo here is the same field that ReqSwapCancel reads from its argument and
				// sends as SerialNo.
				rsp.SerialNo = res.SerialNo;
				callback(rsp, isReq);
			}, -1, -1).Execute(communicationHelper);
		}

		/// <summary>
		/// The input is typed as RspSwapCancel, and only its RequestID and SerialNo are used. The
		/// reply echoes SerialNo, so the caller can match the cancel result to the record it
		/// targeted.
		/// </summary>
		public override int ReqSwapCancel(Prironor.DataModel.Rsponse.RspSwapCancel req, Action<RspSwapCancel, bool> callback)
		{
			return new RequestHelper<Req338425, Rsp338425>(new Req338425
			{
				RequestID = req.RequestID,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				BranchNo = User.BranchNo,
				FundAccount = User.AccountID,
				Password = User.Password,
				UserToken = User.UserToken,
				SerialNo = req.SerialNo,
			}, (pMsg, isReq) =>
			{
				if (pMsg == null)
				{
					callback(null, false);
					return;
				}

				var res = (Rsp338425) pMsg;
				var rsp = new RspSwapCancel();
			    rsp.RequestID = res.RequestID;
				rsp.SerialNo = res.SerialNo;
				callback(rsp, isReq);
			}, -1, -1).Execute(communicationHelper);
		}

		/// <summary>
		/// Sends the combination code, exchange type, position string and request count from req.
		/// The caller receives an RspQryHQSnapshot carrying only Reference and RequestID.
		/// </summary>
		public override int QryFutuCombineCode(Prironor.DataModel.Request.ReqCombineCodeQry req, Action<Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot, bool> callback) {
			StackFrame sf = new StackFrame(0);
			var method = sf.GetMethod();
			return new RequestHelper<Req330853, Rsp330853>(new Req330853
			{
                ArbitCode = req.ArbitCode,
				BranchNo = User.BranchNo,
				FundAccount = User.AccountID,
				FutuExchType = req.ExchangeType,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				Password = User.Password,
				PositionStr = req.PositionStr,
				RequestID = req.RequestID,
				RequestNum = req.RequestNum,
				UserToken = User.UserToken,
			}, (pMsg, isReq) =>
			{
				if (pMsg == null) {
					callback(null, false);
					return;
				}

				var res = (Rsp330853) pMsg;
				var rsp = new Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot();
				// The lambda captures req, so Reference is read when the reply arrives, not when
				// the request is sent. A caller that changes or reuses the same request object in
				// between will get the later value.
				rsp.Reference = req.Reference;
				rsp.RequestID = res.RequestID;
				callback(rsp, isReq);
			}, -1, -1).Execute(communicationHelper);
		}

		public override int QryCombineCodeQuote(Prironor.DataModel.Request.ReqQryField req, Action<Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot, bool> callback)
		{
			// req.Code is sent as ArbitCode, matching the ArbitCode that ReqTradingCodeQry
			// returns. This is the only request here that fills OpStation, using
			// User.FrontAddress.
			return new RequestHelper<Req330854, Rsp330854>(new Req330854
			{
				ArbitCode = req.Code,
				FutuExchType = req.ExchangeType,
				BranchNo = User.BranchNo,
				FundAccount = User.AccountID,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				OpStation = User.FrontAddress,
				Password = User.Password,
				UserToken = User.UserToken,
			}, (pMsg, isReq) =>
			{
				if (pMsg == null)
				{
					callback(null, false);
					return;
				}
				var res = (Rsp330854) pMsg;
				var rsp = new Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot();
				
				callback(rsp, isReq);
			}, -1, -1).Execute(communicationHelper);
		}
		/// <summary>
		/// 期货出入金
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		public override int ReqFunddDrawer(Prironor.DataModel.Request.ReqFundDrawer req, Action<RspFundDrawer, bool> callback) {
			// Unlike most requests here, no BranchNo or OpBranchNo is sent. Direction and amount
			// go out as given, so their range and sign are left to the server.
			return new RequestHelper<Req338418, Rsp338418>(new Req338418 {
				DrawerDirection = req.DrawerDirection,
				FundAccount = User.AccountID,
				OccurBalance = req.OccurBalance,
				OpEntrustWay = User.OpEntrustWay,
				Password = User.Password,
				RequestID = req.RequestID,
				UserToken = User.UserToken,

			}, (pMsg, isReq) =>
			{
				if (pMsg == null)
				{
					callback(null, false);
					return;
				}

				var res = (Rsp338418) pMsg;
				var rsp = new RspFundDrawer();
			    rsp.RequestID = res.RequestID;
				// The reply's Amount is kept apart from the OccurBalance sent in the request.
				// SerialNo identifies the resulting fund movement.
				rsp.Amount = res.Amount;
				rsp.DrawerDirection = res.DrawerDirection;
				rsp.FundAccount = res.FundAccount;
				rsp.MoneyType = res.MoneyType;
				rsp.OpStation = res.OpStation;
				rsp.SerialNo = res.SerialNo;
				callback(rsp, isReq);
			}, -1, -1).Execute(communicationHelper);
		}
		/// <summary>
		/// 行权委托
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		public override int ReqExecOrderInsert(Prironor.DataModel.Request.ReqExecOrderInsert req, Action<RspExerciseOrderInsertField, bool> callback) {
			// All exercise flags and options come straight from req. req.Code becomes FutuCode,
			// and the exchange type is sent without the ExchangeIdToServer conversion that
			// ReqExecOrderAction applies. OpBranchNo is not sent.
			return new RequestHelper<Req338205, Rsp338205>(new Req338205
			{
				ApplyAmount = req.ApplyAmount,
				ApplyFlag = req.ApplyFlag,
				ApplyReserveFlag = req.ApplyReserveFlag,
				ApplyReserveFoptFlag = req.ApplyReserveFoptFlag,
				AutoDropFlag = req.AutoDropFlag,
				BranchNo = User.BranchNo,
				EntrustOccasion = req.EntrustOccasion,
				ExecReportType = req.ExecReportType,
				ExerciseReference = req.ExerciseReference,
				FundAccount = User.AccountID,
				FutuCode = req.Code,
				FutuExchType = req.ExchangeType,
				FuturesAccount = req.FuturesAccount,
				FuturesDirection = req.FuturesDirection,
				HedgeType = req.HedgeType,
				OpEntrustWay = User.OpEntrustWay,
				Password = User.Password,
				RequestID = req.RequestID,
				UserToken = User.UserToken,
			}, (pMsg, isReq) =>
			{
				if (pMsg == null)
				{
					callback(null, false);
					return;
				}

				var res = (Rsp338205) pMsg;
				var rsp = new RspExerciseOrderInsertField();
			    rsp.RequestID = res.RequestID;
				rsp.Abstract = res.Abstract;
				rsp.BusinessNo = res.BusinessNo;
				rsp.ClientId = res.ClientId;
				// ConfirmId and SessionNo are the values ReqExecOrderAction sends to cancel.
				// ConfirmId reaches that method through req.BrokerOrderID.
				rsp.ConfirmId = res.ConfirmId;
				rsp.SessionNo = res.SessionNo;
				callback(rsp, isReq);
			}, -1, -1).Execute(communicationHelper);
		}
		/// <summary>
		/// 行权撤单
		/// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
		/// <returns></returns>
		public override int ReqExecOrderAction(Prironor.DataModel.Request.ReqExerciseOrderActionField req, Action<RspExerciseOrderActionField, bool> callback) {
            // The converted exchange ID is written back into req, so the caller's object keeps the
            // server form after this call. Passing the same object again feeds the already
            // converted value through Util.ExchangeIdToServer a second time.
            req.ExchangeType = Util.ExchangeIdToServer(req.ExchangeType);
			// req.BrokerOrderID is sent as ConfirmId, and SessionNo and ExerciseNo go out
			// unchanged. Together they name the exercise order to withdraw.
			return new RequestHelper<Req338206, Rsp338206>(new Req338206
			{
				ApplyAmount = req.ApplyAmount,
				ApplyFlag = req.ApplyFlag,
				BranchNo = User.BranchNo,
				ConfirmId = req.BrokerOrderID,
				EntrustOccasion = req.EntrustOccasion,
				ExecReportType = req.ExecReportType,
				ExerciseNo = req.ExerciseNo,
				ExerciseReference = req.ExerciseReference,
				FundAccount = User.AccountID,
				FutuCode = req.Code,
				FutuExchType = req.ExchangeType,
				FuturesAccount = req.FuturesAccount,
				OpEntrustWay = User.OpEntrustWay,
				Password = User.Password,
				RequestID = req.RequestID,
				SessionNo = req.SessionNo,
				UserToken = User.UserToken,
			}, (pMsg, isReq) =>
			{
				if (pMsg == null)
				{
					callback(null, false);
					return;
				}

				var res = (Rsp338206) pMsg;
				var rsp = new RspExerciseOrderActionField();
			    rsp.RequestID = res.RequestID;
				rsp.AbandonFlag = res.AbandonFlag;
				rsp.BranchNo = res.BranchNo;
				rsp.ConfirmId = res.ConfirmId;
				rsp.DropReason = res.DropReason;
				rsp.ExecReportType = res.ExecReportType;
				rsp.ExerciseNo = res.ExerciseNo;
				rsp.ExerciseReference = res.ExerciseReference;
				rsp.FundAccount = res.FundAccount;
				rsp.InvestorId = res.InvestorId;
				rsp.IsNotDealFinish = res.IsNotDealFinish;
				rsp.LaboratoryId = res.LaboratoryId;
				rsp.OpStation = res.OpStation;
				rsp.SessionNo = res.SessionNo;
				callback(rsp, isReq);
			}, -1, -1).Execute(communicationHelper);
		}
		/// <summary>
		/// 查询行权委托
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		public override int ReqQryExercise(Prironor.DataModel.Request.ReqExpireSerialQry req, Action<RspExpireSerialQry, bool> callback) {
			// The filter, paging and sort fields come from req unchanged. No default is applied
			// when RequestNum is 0, unlike QryHoldDetail.
			return new RequestHelper<Req338328, Rsp338328>(new Req338328
			{
				BranchNo = User.BranchNo,
				ExecReportType = req.ExecReportType,
				ExerciseNo = req.ExerciseNo,
				FundAccount = User.AccountID,
				FutuCode = req.Code,
				FutuExchType = req.ExchangeType,
				FuturesAccount = req.FuturesAccount,
				HedgeType = req.HedgeType,
				OpEntrustWay = User.OpEntrustWay,
				Password = User.Password,
				PositionStr = req.PositionStr,
				RequestID = req.RequestID,
				RequestNum = req.RequestNum,
				SortDirection = req.SortDirection,
				UserToken = User.UserToken,
			}, (pMsg, isReq) =>
			{
				if (pMsg == null)
				{
					callback(null, false);
					return;
				}

				var res = (Rsp338328) pMsg;
				var rsp = new RspExpireSerialQry();
			    rsp.RequestID = res.RequestID;
				rsp.ArbitrageNo = res.ArbitrageNo;
				rsp.ArbitrageReference = res.ArbitrageReference;
				rsp.ApplyTime = res.ApplyTime;
				rsp.ApplyStatus = res.ApplyStatus;
				rsp.BranchNo = res.BranchNo;
				rsp.ConfirmId = res.ConfirmId;
				rsp.CoveredAmount = res.CoveredAmount;
				rsp.ExecReportType = res.ExecReportType;
				// ExerciseNo, ConfirmId and SessionNo in each record are the identifiers
				// ReqExecOrderAction takes to cancel that exercise order.
				rsp.ExerciseNo = res.ExerciseNo;
				rsp.ExerciseReference = res.ExerciseReference;
				rsp.FundAccount = res.FundAccount;
				rsp.FutuCode = res.FutuCode;
				rsp.FutuExchType = res.FutuExchType;
				rsp.FuturesAccount = res.FuturesAccount;
				rsp.FuturesDirection = res.FuturesDirection;
				rsp.HedgeType = res.HedgeType;
				rsp.LanguageType = res.LanguageType;
				rsp.OpEntrustWay = res.OpEntrustWay;
				rsp.OpStation = res.OpStation;
				rsp.RequestNum = res.RequestNum;
				rsp.SessionNo = res.SessionNo;
				rsp.SortDirection = res.SortDirection;
                // The last three assignments sit out of the alphabetical order used above. Each
                // sets a different target, so their order has no effect on the result.
                rsp.AbandonFlag = res.AbandonFlag;
				rsp.ApplyAmount = res.ApplyAmount;
				rsp.ApplyFlag = res.ApplyFlag;
				callback(rsp, isReq);
			}, -1, -1).Execute(communicationHelper);
		}
		/// <summary>
		/// 询价录入
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		public override int ReqForQuoteInsert(Prironor.DataModel.Request.ReqForQuoteInsert req, Action<RspFutuForQuoteInsert, bool> callback) {
			// req.Code is sent as FutuCode. The InquiryId in the reply is the field ReqQuoteInsert
			// later sends as InquiryId.
			return new RequestHelper<Req338218, Rsp338218>(new Req338218 {
				BranchNo = User.BranchNo,
				ForquoteReference = req.ForquoteReference,
				FundAccount = User.AccountID,
				FutuCode = req.Code,
				FutuExchType = req.ExchangeType,
				FuturesAccount = req.FuturesAccount,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				Password = User.Password,
				RequestID = req.RequestID,
				UserToken = User.UserToken,
			}, (pMsg, isReq) =>
			{
				if (pMsg == null)
				{
					callback(null, false);
					return;
				}

				var res = (Rsp338218) pMsg;
				var rsp = new Prironor.DataModel.Rsponse.RspFutuForQuoteInsert();
			    rsp.RequestID = res.RequestID;
                rsp.BranchNo = res.BranchNo;
                rsp.DepartmentId = res.DepartmentId;
                rsp.FundAccount = res.FundAccount;
                rsp.FutuCode = res.FutuCode;
                rsp.FutuExchType = res.FutuExchType;
                rsp.FuturesAccount = res.FuturesAccount;
                // InquiryId is the link from this inquiry to the quote answer built in
                // ReqQuoteInsert.
                rsp.InquiryId = res.InquiryId;
                rsp.OpBranchNo = res.OpBranchNo;
                rsp.OpStation = res.OpStation;
				callback(rsp, isReq);
			}, -1, -1).Execute(communicationHelper);
		}
		/// <summary>
		/// 询价应答
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		public override int ReqQuoteInsert(Prironor.DataModel.Request.ReqQuoteInsert req, Action<RspQuoteInsert, bool> callback) {
			// Bid fields of the data model become Buy fields and Ask fields become Sell fields.
			// For example, BidOrderPrice 10.5 and AskOrderVolume 3 go out as BuyQuotePrice 10.5
			// and SellQuoteAmount 3. ForQuoteSysID is sent as ForquoteConfirmId, and ExchangeID,
			// not ExchangeType, supplies FutuExchType.
			return new RequestHelper<Req338219, Rsp338219>(new Req338219 {
				BranchNo = User.BranchNo,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				Password = User.Password,
				UserToken = User.UserToken,
				RequestID = req.RequestID,
				BuyEntrustReference = req.BidOrderRef,
				BuyFuturesDirection = req.BidOffsetFlag,
				BuyHedgeType = req.BidHedgeType,
				BuyQuoteAmount = req.BidOrderVolume,
				BuyQuotePrice = req.BidOrderPrice,
				EntrustOccasion = req.EntrustOccasion,
				ForquoteConfirmId = req.ForQuoteSysID,
				FundAccount = User.AccountID,
				FutuCode = req.Code,
				FutuExchType = req.ExchangeID,
				FuturesAccount = req.FuturesAccount,
				InquiryId = req.InquiryId,
				QuoteReference = req.QuoteReference,
				SellEntrustReference = req.AskOrderRef,
				SellFuturesDirection = req.AskOffsetFlag,
				SellHedgeType = req.AskHedgeType,
				SellQuoteAmount = req.AskOrderVolume,
				SellQuotePrice = req.AskOrderPrice,
			}, (pMsg, isReq) =>
			{
				if (pMsg == null)
				{
					callback(null, false);
					return;
				}

				var res = (Rsp338219) pMsg;
				var rsp = new RspQuoteInsert();
			    rsp.RequestID = res.RequestID;
				// ConfirmId, QuoteNo, QuoteReference and SessionNo are the four values
				// ReqQuoteAction sends to withdraw this quote.
				rsp.ConfirmId = res.ConfirmId;
				rsp.QuoteNo = res.QuoteNo;
				rsp.QuoteReference = res.QuoteReference;
				rsp.SessionNo = res.SessionNo;
				callback(rsp, isReq);
			}, -1, -1).Execute(communicationHelper);
		}
		/// <summary>
		/// 应价撤单
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		public override int ReqQuoteAction(Prironor.DataModel.Request.ReqQuoteAction req, Action<RspQuoteAction, bool> callback) {
			// Data-model names are renamed on the way out: QuoteSysID becomes ConfirmId,
			// QuoteBrokerID becomes QuoteNo, QuoteRef becomes QuoteReference and SessionID becomes
			// SessionNo. Each has to be filled from the matching ReqQuoteInsert reply field.
			return new RequestHelper<Req338220, Rsp338220>(new Req338220
			{
				BranchNo = User.BranchNo,
				ConfirmId = req.QuoteSysID,
				FundAccount = User.AccountID,
				FutuExchType = req.ExchangeID,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				Password = User.Password,
				QuoteNo = req.QuoteBrokerID,
				QuoteReference = req.QuoteRef,
				RequestID = req.RequestID,
				SessionNo = req.SessionID,
				UserToken = User.UserToken,
			}, (pMsg, isReq) =>
			{
				if (pMsg == null)
				{
					callback(null, false);
					return;
				}

				var res = (Rsp338220) pMsg;
				var rsp = new RspQuoteAction();
			    rsp.RequestID = res.RequestID;
				rsp.BranchNo = res.BranchNo;
				rsp.DropReason = res.DropReason;
				rsp.FundAccount = res.FundAccount;
				rsp.InvestorId = res.InvestorId;
				rsp.OpStation = res.OpStation;
				rsp.OrderSysID = res.OrderSysID;
				rsp.QuoteNo = res.QuoteNo;
				rsp.QuoteReference = res.QuoteReference;
				// QuoteStatus and DropReason are copied as raw reply values; this code does not
				// interpret them.
				rsp.QuoteStatus = res.QuoteStatus;
				rsp.ReportNo = res.ReportNo;
				rsp.SessionNo = res.SessionNo;
				callback(rsp, isReq);
			}, -1, -1).Execute(communicationHelper);
		}
		/// <summary>
		/// 期转期交易中心应价编号查询
		/// </summary>
		/// <param name="req"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		public override int ReqQuoteQry(Prironor.DataModel.Request.ReqQuoteQry req, Action<RspFutuQuoteQry, bool> callback) {
			// The status filter, code, exchange, quote number, paging and sort come from req as
			// given. QuoteNo lets the caller narrow the result to a quote returned by
			// ReqQuoteInsert.
			return new RequestHelper<Req338310, Rsp338310>(new Req338310
			{
				BranchNo = User.BranchNo,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				RequestID = req.RequestID,
				UserToken = User.UserToken,
				EnQuoteStatus = req.EnQuoteStatus, FundAccount = User.AccountID,
				FutuCode = req.Code,
				FutuExchType = req.ExchangeType,
				FuturesAccount = req.FuturesAccount,
				Password = User.Password,
				PositionStr = req.PositionStr,
				QueryDirection = req.QueryDirection,
				QuoteNo = req.QuoteNo,
				RequestNum = req.RequestNum,
				SortDirection = req.SortDirection
			}, (pMsg, isReq) =>
			{
				if (pMsg == null)
				{
					callback(null, false);
					return;
				}

				var res = (Rsp338310) pMsg;
				var rsp = new RspFutuQuoteQry();
			    rsp.RequestID = res.RequestID;
				// The Ask and Bid fields are copied in parallel sets that mirror the Sell and Buy
				// sides sent by ReqQuoteInsert. Keep the pairs aligned when adding fields.
				rsp.AskConfirmId = res.AskConfirmId;
				rsp.AskEntrustReference = res.AskEntrustReference;
				rsp.AskInquiryReference = res.AskInquiryReference;
				rsp.AskOffsetFlag = res.AskOffsetFlag;
				rsp.AskOrderStatus = res.AskOrderStatus;
				rsp.AskOrderSysID = res.AskOrderSysID;
				rsp.AskOrderTime = res.AskOrderTime;
				rsp.AskReportNo = res.AskReportNo;
				rsp.BidConfirmId = res.BidConfirmId;
				rsp.BidEntrustReference = res.BidEntrustReference;
				rsp.BidInquiryReference = res.BidInquiryReference;
				rsp.BidOffsetFlag = res.BidOffsetFlag;
				rsp.BidOrderStatus = res.BidOrderStatus;
				rsp.BidOrderSysID = res.BidOrderSysID;
				rsp.BidOrderTime = res.BidOrderTime;
				rsp.BidReportNo = res.BidReportNo;
				rsp.BranchNo = res.BranchNo;
				rsp.DepartmentId = res.DepartmentId;
				rsp.DropReason = res.DropReason;
				rsp.FundAccount = res.FundAccount;
				rsp.FutuAskPrice = res.FutuAskPrice;
				rsp.FutuBidPrice = res.FutuBidPrice;
				rsp.FutuCode = res.FutuCode;
				rsp.FutuExchType = res.FutuExchType;
				rsp.FutuHoldBalanceflag = res.FutuHoldBalanceflag;
				rsp.FutuProductType = res.FutuProductType;
				rsp.FuturesAccount = res.FuturesAccount;
				rsp.ForQuoteConfirmId = res.ForQuoteConfirmId;
				rsp.ForQuoteReference = res.ForQuoteReference;
				rsp.ForQuoteState = res.ForQuoteState;
				rsp.ForQuoteSysID = res.ForQuoteSysID;
				rsp.ForQuoteTime = res.ForQuoteTime;
				rsp.InvestorId = res.InvestorId;
				rsp.LanguageType = res.LanguageType;
				rsp.OpBranchNo = res.OpBranchNo;
				rsp.OpEntrustWay = res.OpEntrustWay;
                rsp.OpStation = res.OpStation;
				rsp.QuoteNo = res.QuoteNo;
				rsp.QuoteStatus = res.QuoteStatus;
				rsp.ReserveOne = res.ReserveOne;
				rsp.ReserveTwo = res.ReserveTwo;
                rsp.RobotFlag = res.RobotFlag;
				callback(rsp, isReq);
			}, -1, -1).Execute(communicationHelper);
		}
		#endregion

		#region 期货持仓明细明细查询
		/// <summary>
		/// Unlike most requests here, it sends User.OperatorNo and uses ExchangeType rather than
		/// FutuExchType for the exchange field.
		/// </summary>
		public override int QryHoldDetail(Prironor.DataModel.Request.ReqQryHoldDetail req, Action<RspFutuQryHoldDetail, bool> callback) {
			StackFrame sf = new StackFrame(0);
			var method = sf.GetMethod();
			return new RequestHelper<Req338307,Rsp338307>(new Req338307(){
				RequestID = req.RequestID, OpBranchNo= User.OpBranchNo, OpEntrustWay = User.OpEntrustWay,
				OperatorNo=User.OperatorNo, Password=User.Password, UserToken = User.UserToken,
				BranchNo = User.BranchNo, ExchangeType = req.ExchangeType, FutuCode = req.Code,
				EntrustBs = req.EntrustBs, RequestNum = req.RequestNum == 0 ? 500 : req.RequestNum ,
				PositionStr = req.PositionStr, FundAccount = User.AccountID, FuturesAccount = req.FuturesAccount,
				FutuProductType = req.FutuProductType
			}, (pMsg, isReq) => {
				if (pMsg == null) {
					callback(null, false);
					return;
				}
				// The holding figures, prices and closed flag are copied as the server reports
				// them, with no recomputation of profit or average price.
				var res = (Rsp338307) pMsg;
				var rsp = new RspFutuQryHoldDetail();
			    rsp.RequestID = res.RequestID;
				rsp.ExchangeType = res.ExchangeType;
				rsp.EntrustDate = res.EntrustDate;
				rsp.FutuOperateDate = res.FutuOperateDate;
				rsp.FundAccount = res.FundAccount;
				rsp.FutuOpenMarketDate= res.FutuOpenMarketDate;
				rsp.FutuCode = res.FutuCode;
                rsp.FutuOpenAmoutn = res.FutuOpenAmoutn;
				rsp.EntrustBs = res.EntrustBs;
				rsp.FutuOpenAvgPrice = res.FutuOpenAvgPrice;
				rsp.FutuOpenPl = res.FutuOpenPl;
				rsp.FutuHoldBalance = res.FutuHoldBalance;
				rsp.FutuMtmPl= res.FutuMtmPl;
				rsp.FuturesLastPrice = res.FuturesLastPrice;
				rsp.MatchSortId = res.MatchSortId;
				rsp.FutuHoldAvgCostPrice = res.FutuHoldAvgCostPrice;
				rsp.FutuCurHoldBalance = res.FutuCurHoldBalance;
                rsp.FutuIsClosed = res.FutuIsClosed;
				callback(rsp, isReq);
			}, -1, -1).Execute(communicationHelper);
		}
		#endregion

		#region 期转期，非限价下单，期转期1、查询组合交易代码，2、提交
		/// <summary>
		/// Lists combination trading codes for the account. The ArbitCode values it returns are
		/// what QryFutuCombineCode sends as ArbitCode and QryCombineCodeQuote sends through
		/// req.Code.
		/// </summary>
		public override int ReqTradingCodeQry(Prironor.DataModel.Request.ReqTradingCodeQry req, Action<RspFutuTradingCodeQry, bool> callback) {
			return new RequestHelper<Req331850,Rsp331850>(new Req331850(){
				BranchNo = User.BranchNo,FundAccount = User.AccountID,OpBranchNo=User.OpBranchNo,
				OpEntrustWay=User.OpEntrustWay,Password=User.Password,RequestID=req.RequestID,
				RequestNum = req.RequestNum,UserToken=User.UserToken
			}, (pMsg, isReq) => {
				if (pMsg == null) {
					callback(null, false);
					return;
				}
				// RowNo is copied from the reply, so the caller can order the rows as the server
				// numbered them.
				var res = (Rsp331850) pMsg;
				var rsp = new RspFutuTradingCodeQry();
			    rsp.RequestID = res.RequestID;
				rsp.ArbitCode = res.ArbitCode;
				rsp.ArbitName = res.ArbitName;
				rsp.HedgeType = res.HedgeType;
				rsp.RowNo = res.RowNo;
				callback(rsp, isReq);
			}, -1, -1).Execute(communicationHelper);
		}
		#endregion

		#region 查询期货期权手续费参数
		/// <summary>
		/// ClientId comes from req rather than User, and the code, code type, fare type and product
		/// type filters pass through unchanged. OperatorNo is sent here, as in QryHoldDetail.
		/// </summary>
		public override int QryFutuAccountFares(Prironor.DataModel.Request.ReqAccountFares req, Action<RspFutuAccountFares, bool> callback) {
			return new RequestHelper<Req338304, Rsp338304>(new Req338304() {
				BranchNo = User.BranchNo,
				ClientId = req.ClientId,
				EntrustBs = req.EntrustBs,
				ExchangeType = req.ExchangeType,
				FutuCode = req.FutuCode,
				FutucodeType = req.FutucodeType,
				FutufareType = req.FutufareType,
				FutuProductType = req.FutuProductType,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				OperatorNo = User.OperatorNo,
				Password = User.Password,
				PositionStr = req.PositionStr,
				RequestID = req.RequestID,
				RequestNum = req.RequestNum,
				FundAccount = User.AccountID,
				UserToken = User.UserToken,
			}, (pMsg, isReq) => {
				if (pMsg == null) {
					callback(null, false);
					return;
				}
				var res = (Rsp338304) pMsg;
				var rsp = new RspFutuAccountFares();
			    rsp.RequestID = res.RequestID;
				// Each ratio has a U-suffixed partner and the two are copied as a pair. Adding a
				// ratio means copying both fields.
				rsp.ClosingRatio = res.ClosingRatio;
				rsp.ClosingRatioU = res.ClosingRatioU;
				rsp.ExchangeId = res.ExchangeId;
				rsp.FutucodeType = res.FutucodeType;
				rsp.ExchangeId = res.ExchangeId;
			    rsp.FutuCode = res.FutuCode;
				rsp.DeliveryRatio = res.DeliveryRatio;
				rsp.DeliveryRatioU = res.DeliveryRatioU;
				rsp.MarginRatio = res.MarginRatio;
				rsp.MarginRatioU = res.MarginRatioU;
				rsp.OpenRatio = res.OpenRatio;
				rsp.OpenRatioU = res.OpenRatioU;
				rsp.TradeType = res.TradeType;
				rsp.TradingRatio = res.TradingRatio;
				rsp.TradingRatioU = res.TradingRatioU;
				callback(rsp, isReq);
			}, -1, -1).Execute(communicationHelper); 
		}
		#endregion
	}
}
