/*
 * Implements the futures side of the client trade API on top of UFX function-numbered requests.
 * Each public method fills a request from the caller's fields and the logged-in User, hands it to
 * Send with a reply lambda, turns each typed reply into the shared response model, and passes it
 * to the caller's callback with an end flag. The paged queries (PartakeReq, CodeInfoReq,
 * HisOrderQuery, HisTradeQuery, HisTransferQuery) treat a final reply that still carries a
 * non-empty PositionStr cursor as unfinished. They write that cursor back into the caller's
 * request, queue the method with PagingData and report end as false. The other methods forward
 * isEnd as received.
 */
using System;
using Prironor.DataModel.Common;
using Prironor.DataModel.Response;
using Prironor.DataModel.Rsponse;
using Prironor.Api.Ufx.Response;
using Prironor.Api.User;
using Prironor.DataModel.Request;
using Prironor.Api.Ufx.Config;
using Prironor.Api.TradeApi.Extend;
using DC = Prironor.PublicConfig.DataDic;
using UrlConst = Prironor.PublicConfig.UrlConst;
using System.Reflection;
using Prironor.Api.Ufx.Request;
using Prironor.Api.TradeApi.Common;
using Prironor.DataModel.Hq.Response;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Api.TradeApi.FutuImpl
{
    /// <summary>
    /// Ufx 接口实现 api
    /// </summary>
    public partial class ClientTradeApiUfxFutuImpl : Api.ClientTradeApi
    {
        /// <summary>
        /// 查询pingping
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public override void PartakeReq(Prironor.DataModel.Request.ReqQryField req, Action<Prironor.DataModel.Rsponse.RspQryBusiness, bool> callback)
        {
            // Taken before the lambda because inside the reply callback GetCurrentMethod would
            // describe the lambda, not PartakeReq. PagingData needs this method to queue the next
            // page.
            MethodBase method = MethodBase.GetCurrentMethod();
            Req338302 treq = new Req338302();
            // Most requests here carry the session serial and site from User. SysLogin and
            // BillInfoConfirm set only some of these fields.
            treq.SessionNo = User.SerialNo;
            treq.ExStream = User.SessionSite;
            // Sends the enum's numeric value as a decimal string, not its name. For example, an
            // underlying value of 7 would be sent as "7".
            treq.EntrustWay = ((short)MarketName.WT_MARKET).ToString();
            // This request carries its query arguments in a parameter list rather than in
            // top-level fields. It holds exactly one entry, so TotalCount is 1 and that entry's
            // index is 0.
            Ufx.Request.Req338302.ParamList tparams = new Ufx.Request.Req338302.ParamList();
            tparams.TotalCount = 1;
            tparams.DataIndex = 0;
            // Resumes from the cursor the caller holds. On a first call this is whatever
            // req.PositionStr already contains.
            tparams.PositionStr = req.PositionStr;
            tparams.FundAccount = User.AccountID;
            treq.Params.Add(tparams);
            // The lambda may run once per returned row. isEnd is true only on the reply that
            // closes this request's batch.
            if (Send(treq, (obj, isEnd) =>
            {
                // The as cast gives null if Send delivers another type, so every later objNew
                // access assumes the reply type matches the request.
                Rsp338302 objNew = obj as Rsp338302;
                bool end = isEnd;
                // A closing reply that still carries a cursor means more rows exist. end is
                // cleared so the caller does not treat this batch as the whole result.
                if (isEnd == true && !string.IsNullOrEmpty(objNew.PositionStr))
                {
                    end = false;
                    // Written as update-or-add because later pages reuse the same FunctionID key.
                    // A plain Add would throw on the second page.
                    if (positionStrings.ContainsKey(treq.FunctionID))
                        positionStrings[treq.FunctionID] = objNew.PositionStr;
                    else
                        positionStrings.Add(treq.FunctionID, objNew.PositionStr);
                    // Mutates the caller's own request object, so after a page the caller's
                    // req.PositionStr holds the newest cursor.
                    req.PositionStr = objNew.PositionStr;
                    // Queues this instance, the captured method, the advanced request and the same
                    // callback. The follow-up page then reports through the caller's original
                    // callback.
                    Extend.PagingData.GetInstance().EnterQueue(this, method, req, callback);
                }
                // The row is mapped and delivered even on the page-closing reply, so the last row
                // of each page is not lost.
                RspQryBusiness back = new RspQryBusiness();
                back.UserInfo = User;
                back.SessionNo = objNew.SessionNo;
                back.BusinessId = objNew.BusinessId;
                back.BusinessTime = objNew.BusinessTime;
                back.EntrustCode = objNew.FutuCode;
                // No name is available from this reply, so the name field is set to an empty
                // string rather than left null.
                back.CodeName = string.Empty;
                back.ExchangeType = objNew.FutuExchType;
                back.FundAccount = User.AccountID;
                back.EntrustBs = objNew.EntrustBs;
                back.EntrustKp = objNew.FuturesDirection;
                back.BusinessPrice = objNew.FutuBusinessPrice;
                back.BusinessFare = objNew.BusinessFare;
                back.BusinessAmount = objNew.BusinessAmount;
                back.EntrustNo = objNew.EntrustNo;
                back.HedgeType = objNew.HedgeType;
                back.EntrustReference = objNew.EntrustReference;
                // Values above six digits are scaled down by 1000. With an integral field,
                // 93015500 becomes 93015. A value such as 93015 already has six digits or fewer
                // and is kept.
                if (back.BusinessTime > 999999)
                    back.BusinessTime = back.BusinessTime / 1000;
                back.PositionStr = objNew.PositionStr;
                back.CurrDate = objNew.CurrDate;
                back.InitDate = objNew.InitDate;
                // The null-conditional call lets a caller pass no callback. The paging bookkeeping
                // above still runs in that case.
                callback?.Invoke(back, end);
            }))
            {
            }
        }

        /// <summary>
        /// 查询期货代码信息
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public override void CodeInfoReq(Prironor.DataModel.Request.ReqCodeInfoField req, Action<Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot, bool> callback)
        {
            // Captured outside the lambda for the same reason as in PartakeReq: the PagingData
            // queue needs CodeInfoReq's own method.
            MethodBase method = MethodBase.GetCurrentMethod();
            Req330851 treq = new Req330851();
            treq.SessionNo = this.User.SerialNo;
            treq.ExStream = this.User.SessionSite;
            treq.EntrustWay = ((short)MarketName.WT_MARKET).ToString();
            treq.FutuCode = req.EntrustCode; //期货代码
            // An empty or null cursor asks for the first page. A cursor from an earlier reply
            // resumes after it.
            treq.PositionStr = req.PositionStr;//游标串
            if (Send(treq, (obj, isEnd) =>
            {
                Rsp330851 objNew = obj as Rsp330851;
                bool end = isEnd;//外围触发传递的终止符
                // The cursor is inspected only on the closing reply of a batch. Rows in the middle
                // of a batch pass isEnd through unchanged.
                if (isEnd == true)
                {
                    if (!string.IsNullOrEmpty(objNew.PositionStr))
                    {
                        // More codes remain. The caller sees end false, and the request, carrying
                        // the new cursor, is queued for the next page.
                        end = false;
                        req.PositionStr = objNew.PositionStr;
                        Extend.PagingData.GetInstance().EnterQueue(this, method, req, callback);
                    }
                    else
                    {
                        // The closing reply of the last page has an empty cursor, so end stays
                        // true and a completion line is logged.
                        end = true;
                        Log.NLogger.LogSysInfo(method.ToString() + "查询完毕: 总记录数为：" + CodeCount);
                    }
                }
                //解析到一个代码信息，转换一个代码信息
                RspQryHQSnapshot handicapStruct = TransformData.FutuCodeInfoToHQCode(objNew);


                //此处的代码可能存在品种代码非潜盘的问题
                if (!string.IsNullOrWhiteSpace(handicapStruct.HqTypeCode))
                {
                    // Type codes found in _dictMapping are replaced by their mapped value. Codes
                    // that are absent, blank or whitespace are left as converted.
                    if (_dictMapping.ContainsKey(handicapStruct.HqTypeCode))
                        handicapStruct.HqTypeCode = _dictMapping[handicapStruct.HqTypeCode];
                }
                callback?.Invoke(handicapStruct, end);
            }))
            {
            }
        }

        /// <summary>
        /// 委托申报
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public override void EntrustReq(ReqEntrustField req, Action<RspEntrust, bool> callback)
        {
            // The order request takes its instrument, side, open/close, hedge, amount, price and
            // conditional-order fields from the caller. The account and session fields come from
            // User.
            Req338204 treq = new Req338204();
            treq.SessionNo = this.User.SerialNo;
            treq.ExStream = this.User.SessionSite;
            // Both the fund account and the futures account are set to the same User.AccountID.
            treq.FundAccount = this.User.AccountID;
            treq.FuturesAccount = this.User.AccountID;
            treq.FutuCode = req.EntrustCode;
            treq.ExchangeType = req.ExchangeType;
            treq.EntrustBs = req.EntrustBs;
            treq.FuturesDirection = req.EntrustKp;
            treq.HedgeType = req.HedgeType;
            treq.EntrustAmount = req.EntrustAmount;
            treq.FutuEntrustPrice = req.EntrustPrice;
            treq.ControlFlag = req.ControlFlag;
            treq.ExchangeInfo = req.ExchangeInfo;
            treq.EntrustWay = ((short)MarketName.WT_MARKET).ToString();
            // Enum-typed caller fields are sent as the one-character string of their underlying
            // value. For example, a value of 49 is sent as "1". The same applies to
            // TriggerCondition and AppointType.
            treq.EntrustProp = ((char)req.EntrustProp).ToString();
            treq.TriggerCondition = ((char)req.TriggerCondition).ToString();
            treq.TriggerPrice = req.TriggerPrice;
            treq.AppointStartDate = req.AppointStartDate;
            treq.AppointEndDate = req.AppointEndDate;
            treq.AppointTime = req.AppointTime;
            treq.AppointEndTime = req.AppointEndTime;
            treq.AppointType = ((char)req.AppointType).ToString();
            treq.AmuseCode = req.AmuseCode;
            treq.AutoLossComment = req.AutoLossComment;
            treq.WeaveType = req.WeaveType;
            treq.SecondCode = req.SecondCode;
            treq.ArbitCode = req.ArbitCode;
            // Orders are not paged. isEnd is forwarded as received and no cursor handling takes
            // place.
            Send(treq, (obj, isEnd) =>
            {
                Rsp338204 objNew = obj as Rsp338204;
                RspEntrust back = new RspEntrust();
                back.RequestID = objNew.RequestID;
                back.ErrorInfo = objNew.ErrorInfo;
                back.ErrorNo = objNew.ErrorNo;
                back.EntrustNo = objNew.EntrustNo;
                // The reply's reference is preferred. When it is blank or whitespace, the caller's
                // own EntrustReference is echoed back so the caller can still match the reply to
                // its order.
                back.EntrustReference = objNew.EntrustRefenrence;
                if (string.IsNullOrWhiteSpace(back.EntrustReference))
                {
                    back.EntrustReference = req.EntrustReference;
                }
                back.ExchangeType = objNew.ExchangeType;
                back.EntrustCode = objNew.FutuCode;
                back.EntrustBs = objNew.EntrustBs;
                back.EntrustKp = objNew.FuturesDirection;
                back.HedgeType = objNew.HedgeType;
                back.EntrustAmount = objNew.EntrustAmount;
                back.EntrustPrice = objNew.FutuEntrustPrice;
                back.EntrustStatus = objNew.EntrustStatus;
                back.EntrustTime = objNew.EntrustTime;
                back.SecondCode = objNew.SecondCode;
                back.ArbitCode = objNew.ArbitCode;
                back.EntrustOccasion = objNew.EntrustOccasion;
                back.WithdrawReason = objNew.WithdrawReason;

                // The account is taken from the session User, not from the reply.
                back.FundAccount = User.AccountID;
                back.WeaveType = objNew.WeaveType;
                // If the reply leaves the code blank, the code the caller submitted is used. This
                // way the callback always names an instrument whenever the caller supplied one.
                if (string.IsNullOrWhiteSpace(back.EntrustCode))
                    back.EntrustCode = req.EntrustCode;
                callback?.Invoke(back, isEnd);
            });
        }



        /// <summary>
        /// 委托撤单
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public override void EntrustWithdrawReq(ReqEntrustField req, Action<RspEntrust, bool> callback)
        {
            // Cancellation resends the original order's details together with its EntrustNo. Which
            // order is cancelled is identified by that number.
            Req338202 treq = new Req338202();
            treq.SessionNo = this.User.SerialNo;
            treq.ExStream = this.User.SessionSite;
            treq.FundAccount = this.User.AccountID;
            treq.FuturesAccount = this.User.AccountID;
            treq.ExchangeType = req.ExchangeType;
            treq.FutuCode = req.EntrustCode;
            treq.EntrustBs = req.EntrustBs;
            treq.FuturesDirection = req.EntrustKp;
            treq.HedgeType = req.HedgeType;
            treq.EntrustAmount = req.EntrustAmount;
            treq.FutuEntrustPrice = req.EntrustPrice;
            treq.EntrustNo = req.EntrustNo;
            treq.ControlFlag = req.ControlFlag;
            treq.EntrustWay = ((short)MarketName.WT_MARKET).ToString();
            // EntrustProp is always the withdraw attribute here. Any EntrustProp on the caller's
            // request is ignored.
            treq.EntrustProp = ((char)PublicConfig.DataDic.EntrustAttribute.Withdraw).ToString();
            treq.WeaveType = req.WeaveType;
            Send(treq, (obj, isEnd) =>
            {
                Rsp338202 objNew = obj as Rsp338202;
                // ExchangeType is filled from the reply's FutuExchType field. In EntrustReq it is
                // filled from the reply's ExchangeType.
                RspEntrust back = new RspEntrust()
                {
                    RequestID = objNew.RequestID,
                    ErrorInfo = objNew.ErrorInfo,
                    ErrorNo = objNew.ErrorNo,
                    EntrustCode = objNew.FutuCode,
                    EntrustNo = objNew.EntrustNo,
                    EntrustKp = objNew.FuturesDirection,
                    EntrustBs = objNew.EntrustBs,
                    EntrustAmount = objNew.EntrustAmount,
                    EntrustPrice = objNew.FutuEntrustPrice,
                    EntrustTime = objNew.EntrustTime,
                    EntrustStatus = objNew.EntrustStatus,
                    FundAccount = this.User.AccountID,
                    EntrustReference = objNew.EntrustReference,
                    ExchangeType = objNew.FutuExchType,
                    HedgeType = objNew.HedgeType,
                    EntrustOccasion = objNew.EntrustOccasion,
                    WithdrawReason = objNew.WithdrawReason
                };
                // As in EntrustReq, a blank code or reference in the reply falls back to the
                // caller's values.
                if (string.IsNullOrWhiteSpace(back.EntrustCode))
                    back.EntrustCode = req.EntrustCode;
                if (string.IsNullOrWhiteSpace(back.EntrustReference))
                    back.EntrustReference = req.EntrustReference;
                callback?.Invoke(back, isEnd);
            });
        }

        /// <summary>
        /// 高端界面才有的撤单申报
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public override void EntrustWithdrawGDReq(ReqWithdrawField req, Action<RspWithdraw, bool> callback)
        {
            // This cancel request identifies the order by ConfirmId and EntrustNo and carries a
            // withdraw amount. It uses a different reply type, RspWithdraw.
            Req338217 treq = new Req338217();
            treq.SessionNo = this.User.SerialNo;
            treq.ExStream = this.User.SessionSite;
            treq.FundAccount = this.User.AccountID;
            treq.FuturesAccount = this.User.AccountID;
            treq.ConfirmId = req.ConfirmId;
            treq.FutuCode = req.EntrustCode;
            treq.EntrustReference = req.EntrustReference;
            // The caller's EntrustAmount is sent as the quantity to withdraw.
            treq.WithdrawAmount = req.EntrustAmount;
            treq.ExchangeType = req.ExchangeType;
            treq.EntrustNo = req.EntrustNo;
            treq.ControlFlag = req.ControlFlag;

            treq.EntrustWay = ((short)MarketName.WT_MARKET).ToString();
            // As in EntrustWithdrawReq, the attribute is fixed to withdraw regardless of the
            // request.
            treq.EntrustProp = ((char)PublicConfig.DataDic.EntrustAttribute.Withdraw).ToString();

            treq.AmuseCode = req.AmuseCode;
            treq.AutoLossComment = req.AutoLossComment;
            Send(treq, (obj, isEnd) =>
            {
                Rsp338217 objNew = obj as Rsp338217;
                RspWithdraw back = new RspWithdraw();
                back.RequestID = objNew.RequestID;
                back.EntrustNo = objNew.EntrustNo;
                // Both EntrustNo and OldEntrustNo are filled from the same reply field, so they
                // hold equal values.
                back.OldEntrustNo = objNew.EntrustNo;
                back.EntrustReference = objNew.EntrustReference;
                back.ExchangeType = objNew.ExchangeType;
                back.ConfirmId = objNew.ConfirmId;
                back.EntrustCode = objNew.FutuCode;
                back.WithdrawAmount = objNew.WithdrawAmount;

                back.EntrustStatus = objNew.EntrustStatus;
                back.EntrustTime = objNew.EntrustTime;
                back.ErrorNo = objNew.ErrorNo;
                back.ErrorInfo = objNew.ErrorInfo;
                callback?.Invoke(back, isEnd);
            });
        }
        /// <summary>
        /// 历史委托查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public override void HisOrderQuery(ReqHisOrderField req, Action<RspHisOrder, bool> callback)
        {
            // Captured before Send so that PagingData can queue this method for the next page of
            // history.
            MethodBase method = MethodBase.GetCurrentMethod();
            Req339852 treq = new Req339852();
            treq.SessionNo = this.User.SerialNo;
            treq.ExStream = this.User.SessionSite;
            treq.EntrustWay = ((short)MarketName.WT_MARKET).ToString();
            treq.InitDate = req.InitDate;
            treq.FuturesAccount = this.User.AccountID;
            treq.EntrustNo = req.EntrustNo;
            treq.Code = req.Code;
            treq.ExchangeType = req.ExchangeType;
            treq.FuturesDirection = req.FuturesDirection;
            treq.EntrustBs = req.EntrustBs;
            // The status filter is a fixed value defined on the request type, not taken from the
            // caller.
            treq.EntrustStatusGroup = Req339852.QEntrustStatusGroup;
            treq.HedgeType = req.HedgeType;
            treq.QueryType = req.QueryType;
            treq.ControlFlag = req.ControlFlag;
            // A null cursor is sent as an empty string, which starts the query from the beginning.
            treq.PositionStr = req.PositionStr == null ? string.Empty : req.PositionStr;
            Send(treq, (obj, isEnd) =>
            {
                Rsp339852 objNew = obj as Rsp339852;
                RspHisOrder back = new RspHisOrder();
                back.RequestID = objNew.RequestID;
                back.ErrorNo = objNew.ErrorNo;
                back.ErrorInfo = objNew.ErrorInfo;
                back.InitDate = objNew.InitDate;
                back.EntrustNo = objNew.EntrustNo;
                back.FundAccount = objNew.FundAccount;
                back.ClientName = objNew.ClientName;
                back.ExchageType = objNew.ExchageType;
                back.FuturesAccount = objNew.FuturesAccount;
                back.Code = objNew.Code;
                back.MoneyType = objNew.MoneyType;
                back.EntrustPrice = objNew.FutuEntrustPrice;
                back.FuturesDirection = objNew.FuturesDirection;
                back.EntrustBs = objNew.EntrustBs;
                back.HedgeType = objNew.HedgeType;
                back.EntrustStatus = objNew.EntrustStatus;
                back.EntrustTime = objNew.EntrustTime;
                back.ReportTime = objNew.ReportTime;
                back.AmountPerHand = objNew.AmountPerHand;
                back.BusinessAmount = objNew.BusinessAmount;
                back.EntrustAmount = objNew.EntrustAmount;
                back.WithdrawAmount = objNew.WithdrawAmount;
                back.CurrEntrustMargin = objNew.CurrEntrustMargin;
                back.EntrustType = objNew.EntrustType;
                back.ConfirmId = objNew.ConfirmId;
                back.CurrEntrustFare = objNew.CurrEntrustFare;
                back.ForcedropReason = objNew.ForcedropReason;
                back.BatchNo = objNew.BatchNo;
                back.ErrorMessage = objNew.ErrorMessage;
                back.BusinessBalance = objNew.BusinessBalance;
                back.EntrustProp = objNew.EntrustProp;
                back.ArbitCode = objNew.ArbitCode;
                back.SecondCode = objNew.SecondCode;
                back.WeaveType = objNew.WeaveType;
                back.SpringPrice = objNew.SpringPrice;
                back.TimeCondition = objNew.TimeCondition;
                back.ValidDate = objNew.ValidDate;
                back.VolumeCondition = objNew.VolumeCondition;
                back.FexMinVolume = objNew.FexMinVolume;

                back.FutuProductType = objNew.FutuProductType;
                back.FoptType = objNew.FoptType;
                back.ExercisePrice = objNew.ExercisePrice;
                back.UnderlyingCode = objNew.UnderlyingCode;
                back.PositionStr = objNew.PositionStr;
                // Same paging rule as PartakeReq. A closing reply with a non-empty cursor clears
                // end, advances the caller's req.PositionStr and queues the next page.
                bool end = isEnd;
                if (isEnd == true && !string.IsNullOrEmpty(back.PositionStr))
                {
                    end = false;
                    req.PositionStr = back.PositionStr;
                    Extend.PagingData.GetInstance().EnterQueue(this, method, req, callback);
                }
                // The record is delivered whether or not another page was queued. Only the last
                // record of the final page arrives with end true.
                callback.Invoke(back, end);
            });
        }

        /// <summary>
        /// 历史成交查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public override void HisTradeQuery(ReqHisTradeField req, Action<RspHisTrade, bool> callback)
        {
            // Captured for PagingData, as in the other paged history queries.
            MethodBase method = MethodBase.GetCurrentMethod();
            Req339853 treq = new Req339853();
            treq.SessionNo = this.User.SerialNo;
            treq.ExStream = this.User.SessionSite;
            treq.EntrustWay = User.SessionSite;

            treq.InitDate = req.InitDate;
            treq.FuturesAccount = this.User.AccountID;
            treq.EntrustNo = req.EntrustNo;
            treq.ExchangeType = req.ExchangeType;
            treq.FuturesDirection = req.FuturesDirection;
            treq.EntrustBs = req.EntrustBs;
            treq.Code = req.Code;
            // A null cursor is normalised to an empty string so the first page is requested.
            treq.PositionStr = req.PositionStr == null ? string.Empty : req.PositionStr;
            treq.HedgeType = req.HedgeType;
            Send(treq, (obj, isEnd) =>
            {
                Rsp339853 objNew = obj as Rsp339853;
                RspHisTrade back = new RspHisTrade();
                back.RequestID = objNew.RequestID;
                back.ErrorNo = objNew.ErrorNo;
                back.ErrorInfo = objNew.ErrorInfo;
                back.InitDate = objNew.InitDate;
                back.SerialNo = objNew.SerialNo;
                back.EntrustNo = objNew.EntrustNo;
                back.ExchangeType = objNew.ExchangeType;
                back.FuturesAccount = objNew.FuturesAccount;
                back.Code = objNew.Code;
                back.MoneyType = objNew.MoneyType;
                back.FuturesDirection = objNew.FuturesDirection;
                back.EntrustBs = objNew.EntrustBs;
                back.BusinessPrice = objNew.BusinessPrice;
                back.AmountPerHand = objNew.AmountPerHand;
                back.BusinessTime = objNew.BusinessTime;
                back.BusinessAmount = objNew.BusinessAmount;
                back.BusinessFare = objNew.BusinessFare;
                back.DropIncome = objNew.DropIncome;
                back.DropIncomeFloat = objNew.DropIncomeFloat;
                back.BusinessId = objNew.BusinessId;
                back.FutuProductType = objNew.FutuProductType;
                back.FoptType = objNew.FoptType;
                back.ExercisePrice = objNew.ExercisePrice;
                back.UnderlyingCode = objNew.UnderlyingCode;
                back.PositionStr = objNew.PositionStr;
                back.HedgeType = objNew.HedgeType;
                // Paging follows the same pattern as HisOrderQuery, driven by the cursor copied
                // into back.
                bool end = isEnd;
                if (isEnd == true && !string.IsNullOrEmpty(back.PositionStr))
                {
                    end = false;
                    req.PositionStr = back.PositionStr;
                    Extend.PagingData.GetInstance().EnterQueue(this, method, req, callback);
                }
                callback.Invoke(back, end);
            });
        }

        /// <summary>
        /// 历史转帐流水查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public override void HisTransferQuery(ReqHisTransferQry req, Action<RspHisTransfer, bool> callback)
        {
            // Captured for PagingData so this transfer-history query can be queued for further
            // pages.
            MethodBase method = MethodBase.GetCurrentMethod();
            Req339204 treq = new Req339204();
            treq.SessionNo = this.User.SerialNo;
            treq.ExStream = this.User.SessionSite;
            // Cast to int here rather than short. For any value within short's range both casts
            // give the same decimal string.
            treq.EntrustWay = ((int)MarketName.WT_MARKET).ToString();
            treq.FundAccount = this.User.AccountID;
            treq.InitDate = req.InitDate;
            treq.BankNo = req.BankNo;
            treq.EntrustNo = req.EntrustNo;
            treq.MoneyType = req.MoneyType;
            // The cursor is passed through as is, including null. The two history queries above
            // turn null into an empty string first.
            treq.PositionStr = req.PositionStr;

            Send(treq, (obj, isEnd) =>
            {
                Rsp339204 objNew = obj as Rsp339204;
                RspHisTransfer back = new RspHisTransfer();
                back.RequestID = objNew.RequestID;
                back.ErrorNo = objNew.ErrorNo;
                back.ErrorInfo = objNew.ErrorInfo;
                // The branch number comes from the session User; the reply does not supply it.
                back.BranchNo = this.User.BranchNo;
                back.InitDate = objNew.InitDate;
                back.CurrDate = objNew.CurrDate;
                back.EntrustTime = objNew.EntrustTime;
                back.BankNo = objNew.BankNo;
                back.BankName = objNew.BankName;
                back.EntrustNo = objNew.EntrustNo;
                back.BusinessType = objNew.BusinessType;
                back.TransType = objNew.TransType;
                back.SourceFlag = objNew.SourceFlag;
                back.MoneyType = objNew.MoneyType;
                back.OccurBalance = objNew.OccurBalance;
                back.EntrustStatus = objNew.EntrustStatus;
                back.BktransStatus = objNew.BktransStatus;
                back.BankErrorInfo = objNew.BankErrorInfo;
                back.PositionStr = objNew.PositionStr;
                back.User = this.User;
                // A closing reply with a non-empty cursor keeps the caller waiting (end false) and
                // queues the next page with the advanced cursor.
                bool end = isEnd;
                if (isEnd == true && !string.IsNullOrEmpty(back.PositionStr))
                {
                    end = false;
                    req.PositionStr = back.PositionStr;
                    Extend.PagingData.GetInstance().EnterQueue(this, method, req, callback);
                }

                callback.Invoke(back, end);
            });
        }

        /// <summary>
        /// 查询【查询】菜单下「所有行情接口数据」
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public override void AllQuota(ReqHQField req, Action<RspQryHQSnapshot, bool> callback)
        {
            //330850 行情接口数据
            Req330850 treq = new Req330850();
            // The quote request takes code, exchange and cursor from the caller. No account or
            // EntrustWay is set.
            treq.SessionNo = this.User.SerialNo;
            treq.ExStream = this.User.SessionSite;
            treq.FutuCode = req.Code;
            treq.ExchangeType = req.ExchangeType;
            treq.PositionStr = req.PositionStr;
            Send(treq, (obj, isEnd) =>
            {
                // HQTool converts the raw quote reply into a snapshot record. The business type is
                // then stamped as futures so consumers can tell these snapshots from others.
                RspQryHQSnapshot back = HQTool.HQTranstfer((obj as Rsp330850));
                back.BusiType = BusiType.Futu;
                // No cursor handling takes place, so only the rows of this single request are
                // delivered and isEnd is forwarded as received.
                callback.Invoke(back, isEnd);
            });
        }

        /// <summary>
        /// 银行转账
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public override void BankTransferReq(ReqBankTransfer req, Action<RspBankTransfer, bool> callback)
        {
            // The transfer request combines the session account with the caller's currency,
            // amount, direction and passwords.
            Req332200 treq = new Req332200();
            treq.SessionNo = this.User.SerialNo;
            treq.ExStream = this.User.SessionSite;
            treq.FundAccount = this.User.AccountID;
            treq.BankNo = Log.PubLog.PubBranchNo;

            treq.MoneyType = req.MoneyType;
            treq.Balance = req.OccurBalance;
            treq.MobileTerminal = req.MobileTerminal;
            treq.AddrInfo = req.AddrInfo;
            treq.ExchangeType = req.ExchangeType;
            // BusinessType also selects the password rule below.
            treq.BusinessType = req.BusinessType;
            treq.BankPassword = req.BankPassword;
            treq.FundPassword = req.FundPassword;

            //取钱先把密码传空值
            if (req.BusinessType == (char)DC.BankTransfer.Extract)
            {
                // A single space is sent, not an empty string, for both the bank and fund
                // passwords.
                treq.BankPassword = " ";
                treq.FundPassword = " ";
            }
            Send(treq, (obj, isEnd) =>
            {
                Rsp332200 objNew = obj as Rsp332200;
                RspBankTransfer back = new RspBankTransfer();
                back.RequestID = objNew.RequestID;
                back.ErrorNo = objNew.ErrorNo;
                back.ErrorInfo = objNew.ErrorInfo;
                back.EntrustNo = objNew.EntrustNo;
                back.BankNo = objNew.BankNo;
                back.MoneyType = objNew.MoneyType;
                back.OccurBalance = objNew.OccurBalance;
                // The reply echoes the entrust number, bank, currency and amount. isEnd is
                // forwarded as received.
                callback.Invoke(back, isEnd);
            });
        }

        /// <summary>
        /// 系统登录接口
        /// </summary>
        /// <param name="callback"></param>
        public override void SysLogin(Action<RspSysLogin, bool> callback)
        {
            // The login request carries only the session site, with no serial number or account.
            Req330000 req = new Req330000();
            req.ExStream = this.User.SessionSite;
            Send(req, (obj, isEnd) =>
            {
                Rsp330000 objNew = obj as Rsp330000;
                RspSysLogin back = new RspSysLogin();
                back.RequestID = objNew.RequestID;
                back.ErrorNo = objNew.ErrorNo;
                back.ErrorInfo = objNew.ErrorInfo;
                back.InitDate = objNew.InitDate;
                back.SysStatus = objNew.SysStatus;
                back.CurrDate = objNew.CurrDate;
                back.CurrTime = objNew.CurrTime;
                // The reply supplies the system status and dates/times; they are copied unchanged.
                callback.Invoke(back, isEnd);

            });
        }

        /// <summary>
        /// 交易所查询接口
        /// </summary>
        /// <param name="callback"></param>
        public override void ExchQry(Action<RspFutuExchangeQry, bool> callback)
        {
            // The exchange list request needs only the session fields. Each exchange in the reply
            // is delivered in its own callback with isEnd as received.
            Req338314 req = new Req338314();
            req.SessionNo = this.User.SerialNo;
            req.ExStream = this.User.SessionSite;

            Send(req, (obj, isEnd) =>
            {
                Rsp338314 objNew = obj as Rsp338314;
                RspFutuExchangeQry back = new RspFutuExchangeQry();
                back.RequestID = objNew.RequestID;
                back.ErrorNo = objNew.ErrorNo;
                back.ErrorInfo = objNew.ErrorInfo;
                back.FutuExchType = objNew.FutuExchType;
                back.ExchangeName = objNew.ExchangeName;
                back.MoneyType = objNew.MoneyType;
                back.InitDate = objNew.InitDate;
                back.EntrustKind = objNew.EntrustKind;
                back.ExchangeStatus = objNew.ExchangeStatus;
                callback.Invoke(back, isEnd);
            });
        }

        /// <summary>
        /// 结算单查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public override void BillInfoQuery(ReqBillInfoQry req, Action<RspBillInfoQry, bool> callback)
        {

            // Statement query for one date (InitDate). The caller's cursor is sent, but no
            // follow-up page is queued here.
            Req339851 treq = new Req339851();
            treq.SessionNo = this.User.SerialNo;
            treq.ExStream = this.User.SessionSite;
            treq.EntrustWay = ((short)MarketName.WT_MARKET).ToString();
            treq.InitDate = req.InitDate;
            treq.FundAccount = this.User.AccountID;
            treq.PositionStr = req.PositionStr;
            Send(treq, (obj, isEnd) =>
            {
                Rsp339851 objNew = obj as Rsp339851;
                RspBillInfoQry back = new RspBillInfoQry();
                back.RequestID = objNew.RequestID;
                back.ErrorNo = objNew.ErrorNo;
                back.ErrorInfo = objNew.ErrorInfo;
                // The statement text and its check-table data are passed through unchanged.
                back.Content = objNew.Content;
                back.CheckTabData = objNew.CheckTabData;
                callback.Invoke(back, isEnd);
            });
        }

        /// <summary>
        /// 结算单确认
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public override void BillInfoConfirm(ReqBillInfoConfirm req, Action<RspBillInfoConfirm, bool> callback)
        {
            // Confirmation sends the date and bill flag for the session account.
            Req331851 treq = new Req331851();
            treq.ExStream = this.User.SessionSite;
            treq.FundAccount = this.User.AccountID;
            treq.EntrustWay = ((short)MarketName.WT_MARKET).ToString();
            treq.InitDate = req.InitDate;
            treq.BillFlag = req.BillFlag;
            Send(treq, (obj, isEnd) =>
            {
                Rsp331851 objNew = obj as Rsp331851;
                RspBillInfoConfirm back = new RspBillInfoConfirm();
                back.RequestID = objNew.RequestID;
                back.ErrorNo = objNew.ErrorNo;
                back.ErrorInfo = objNew.ErrorInfo;
                // The account comes from User, while the bill flag comes from the reply.
                back.FundAccount = this.User.AccountID;
                back.BillFlag = objNew.BillFlag;
                callback.Invoke(back, isEnd);
            });
        }

        /// <summary>
        /// 期货历史资金查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public override void FutuHisTradingAccountQuery(ReqQryField req, Action<RspFutuHisTradingAccountQry, bool> callback)
        {
            // Fund-history request for a single InitDate on the session account. The reply is
            // copied field by field and isEnd is forwarded as received.
            Req339854 treq = new Req339854();
            treq.SessionNo = this.User.SerialNo;
            treq.ExStream = this.User.SessionSite;
            treq.EntrustWay = User.SessionSite;
            treq.InitDate = req.InitDate;
            treq.FundAccount = this.User.AccountID;
            Send(treq, (obj, isEnd) =>
            {
                Rsp339854 objNew = obj as Rsp339854;
                RspFutuHisTradingAccountQry back = new RspFutuHisTradingAccountQry();
                back.RequestID = objNew.RequestID;
                back.ErrorNo = objNew.ErrorNo;
                back.ErrorInfo = objNew.ErrorInfo;
                back.FundAccount = objNew.FundAccount;
                back.ClientId = objNew.ClientId;
                back.ClientName = objNew.ClientName;
                back.BeginBalance = objNew.BeginBalance;
                back.CurrentBalance = objNew.CurrentBalance;
                back.SumIncome = objNew.SumIncome;
                back.SumIncomeFloat = objNew.SumIncomeFloat;
                back.HoldIncome = objNew.HoldIncome;
                back.HoldIncomeFloat = objNew.HoldIncomeFloat;
                back.DropIncome = objNew.DropIncome;
                back.DropIncomeFloat = objNew.DropIncomeFloat;
                back.ClientRiskRate = objNew.ClientRiskRate;
                back.ExchRiskRate = objNew.ExchRiskRate;
                back.BeginHoldMargin = objNew.BeginHoldMargin;
                back.HoldMargin = objNew.HoldMargin;
                back.BeginExchHoldMargin = objNew.BeginExchHoldMargin;
                back.ExchHoldMargin = objNew.ExchHoldMargin;
                back.AdditionalMargin = objNew.AdditionalMargin;
                back.LateFee = objNew.LateFee;
                back.LatefeeRate = objNew.LatefeeRate;
                back.PaymentBalance = objNew.PaymentBalance;
                back.TotalHoldBalance = objNew.TotalHoldBalance;
                back.TotalFare = objNew.TotalFare;
                back.InBalance = objNew.InBalance;
                back.OutBalance = objNew.OutBalance;
                back.EnableBalance = objNew.EnableBalance;
                callback.Invoke(back, isEnd);
            });
        }

        /// <summary>
        /// 优先查询品种代码
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public override void HighSidePreferFutucodeQuery(ReqHighSidePreferFutucodeQry req, Action<RspHighSidePreferFutucodeQry, bool> callback)
        {
            // Preference-code query keyed by exchange, code and rule number. The caller's cursor
            // is passed through.
            Req338331 treq = new Req338331();
            treq.SessionNo = this.User.SerialNo;
            treq.ExStream = this.User.SessionSite;
            treq.EntrustWay = ((short)MarketName.WT_MARKET).ToString();

            treq.PositionStr = req.PositionStr;
            treq.FutuExchType = req.FutuExchType;
            treq.FutuCode = req.FutuCode;
            treq.FuturesAccount = this.User.AccountID;
            treq.RuleNo = req.RuleNo;
            Send(treq, (obj, isEnd) =>
            {
                Rsp338331 objNew = obj as Rsp338331;
                RspHighSidePreferFutucodeQry back = new RspHighSidePreferFutucodeQry();
                back.RequestID = objNew.RequestID;
                back.ErrorNo = objNew.ErrorNo;
                back.ErrorInfo = objNew.ErrorInfo;
                // The reply's cursor is returned in back.PositionStr. This method queues no
                // further page, so the caller must resend with that cursor to continue.
                back.PositionStr = objNew.PositionStr;
                back.FutuExchType = objNew.FutuExchType;
                back.FutuCode = objNew.FutuCode;
                back.RuleNo = objNew.RuleNo;
                callback.Invoke(back, isEnd);
            });
        }

        /// <summary>
        /// 高端客户通知（文字公告）
        /// </summary>
        /// <param name="callback"></param>
        public override void ClientNotice(Action<RspClientNotice, bool> callback)
        {
            // The notice request needs only session and account fields. Each notice arrives in its
            // own callback.
            Req338422 treq = new Req338422();
            treq.SessionNo = this.User.SerialNo;
            treq.ExStream = this.User.SessionSite;
            treq.FundAccount = this.User.AccountID;
            treq.EntrustWay = ((short)MarketName.WT_MARKET).ToString();
            Send(treq, (obj, isEnd) =>
            {
                Rsp338422 objNew = obj as Rsp338422;
                RspClientNotice back = new RspClientNotice();
                back.RequestID = objNew.RequestID;
                back.ErrorNo = objNew.ErrorNo;
                back.ErrorInfo = objNew.ErrorInfo;
                back.FundAccount = objNew.FundAccount;
                // MessageType, MessageTitle, InitDate and UpdateTime map onto the shorter Type,
                // Title, Date and Time fields of the response model.
                back.Type = objNew.MessageType;
                back.Title = objNew.MessageTitle;
                back.Content = objNew.Content;
                back.Date = objNew.InitDate;
                back.Time = objNew.UpdateTime;
                callback.Invoke(back, isEnd);
            });
        }

        /// <summary>
        /// 符合大小边 
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public override void SwapActionReq(ReqSwapAction req, Action<RspSwapAction, bool> callback)
        {
            //下单时添加同大小边请求（022）
            Req338028 treq = new Req338028();
            // Uses the same session stamping as the order request and adds a fixed account type
            // plus the operating branch.
            treq.SessionNo = this.User.SerialNo;
            treq.ExStream = this.User.SessionSite;
            treq.EntrustWay = ((short)MarketName.WT_MARKET).ToString();
            // The account type is always the trading-account value, sent as the one-character
            // string of its enum value.
            treq.AccountType = ((char)DC.AccountType.TradingAccount).ToString();
            treq.FundAccount = this.User.AccountID;
            treq.FuturesAccount = this.User.AccountID;
            treq.FutuCode = req.FutuCode;
            treq.ExchangeType = req.ExchangeType;
            treq.EntrustBs = req.EntrustBs;
            treq.FuturesDirection = req.FuturesDirection;
            treq.HedgeType = req.HedgeType;
            treq.EntrustAmount = req.EntrustAmount;
            treq.FutuEntrustPrice = req.FutuEntrustPrice;
            treq.IsPCM = req.IsPCM;
            // The branch is taken from User here and is also copied into the response below rather
            // than read from the reply.
            treq.OperBraNo = User.BranchNo;
            Send(treq, (obj, isEnd) =>
            {
                Rsp338028 objNew = obj as Rsp338028;
                RspSwapAction back = new RspSwapAction();
                back.RequestID = objNew.RequestID;
                back.ErrorInfo = objNew.ErrorInfo;
                back.ErrorNo = objNew.ErrorNo;
                back.EntrustNo = objNew.EntrustNo;
                back.EntrustReference = objNew.EntrustReference;
                back.ExchangeType = objNew.ExchangeType;
                back.EntrustCode = objNew.FutuCode;
                back.EntrustBs = objNew.EntrustBs;
                back.EntrustKp = objNew.FuturesDirection;
                back.HedgeType = objNew.HedgeType;
                back.EntrustAmount = objNew.EntrustAmount;
                back.EntrustPrice = objNew.FutuEntrustPrice;
                back.EntrustStatus = objNew.EntrustStatus;
                back.EntrustTime = objNew.EntrustTime;
                back.OperBraNo = User.BranchNo;
                back.FundAccount = User.AccountID;
                // TSwapPrice1 is the only field specific to this reply. The rest mirror the
                // order-response mapping in EntrustReq, without that method's blank-field
                // fallbacks.
                back.TSwapPrice1 = objNew.TSwapPrice1;
                callback.Invoke(back, isEnd);
            });
        }
    }
}
