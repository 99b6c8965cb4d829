/*
 * Converts query and transfer responses from the native HS instrument trader callback interface
 * into the program's own response models, and hands each one to the callback registered for its
 * request. Every handler follows the same path. It looks up the DelegateInfo for the request id in
 * delegateContainer, builds a fresh response object, and copies the error code and text from
 * pRspInfo. It copies payload fields only when the payload is present, then calls the stored
 * callback with the object and a last-packet flag. The handlers share loginUser, which decides the
 * shape of the account-fund result and supplies the broker id and, for one handler, the account
 * id. They also share delegateContainer, which must hold a registration keyed by the request id's
 * decimal text before the response arrives, or the response is dropped. The stored callback must
 * be an Action of the matching response type and bool, or its cast throws.
 */
using System;
using System.Runtime.CompilerServices;
using CLRHSInsTraderApi;
using Prironor.Api.TradeApi.Extend;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;

namespace Prironor.Api.TradeApi.FutuImpl
{
    public partial class HSInsTraderSpi_Impl : CCLRHSInsTraderSpi
    {
        /// <summary>
        /// 查询账户资金返回
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQryTradingAccount(TALBERIAInsRspQryTradingAccountField pRspQryTradingAccount, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            // The lookup key is the request id as decimal text, and bIsLast goes with it so the
            // container knows whether this is the final packet of the reply. A null container or a
            // missing entry yields null, and the whole response is then ignored with no callback.
            DelegateInfo info = this.delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (info != null)
            {
                // The login business type chooses one of three result models. BusiSopt and
                // BusiSecu have their own branches, and the final else takes every other type as
                // futures. Each branch invokes its own callback type and returns, so the
                // registered callback must match the branch taken for this login.
                if (this.loginUser.BusiType == BusiType.BusiSopt)//HS oversea
                {
                    SpeedRspQryTradingAccountField obj = new SpeedRspQryTradingAccountField();
                    // pRspInfo may be null, and then the error fields keep their defaults.
                    obj.ErrorNo = pRspInfo?.ErrorID ?? 0;
                    obj.ErrorInfo = pRspInfo?.ErrorMsg;
                    // The cast unboxes the registration's param, which is reported as the request
                    // id instead of nRequestID. A param that is not a boxed int throws
                    // InvalidCastException here, and a null one throws NullReferenceException,
                    // before any callback runs.
                    obj.RequestID = (int)info.param;
                    // With no payload the callback still fires with only the error fields and
                    // request id set. An empty or failed query therefore still reaches the caller,
                    // and bIsLast tells it whether more packets follow.
                    if (pRspQryTradingAccount != null)
                    {
                        obj.AccountID = pRspQryTradingAccount.AccountID;
                        obj.YdFundEquity = pRspQryTradingAccount.YdFundEquity;
                        obj.FundEquity = pRspQryTradingAccount.FundEquity;
                        obj.OptionsMarketValue = pRspQryTradingAccount.OptionsMarketValue;
                        obj.Equity = pRspQryTradingAccount.Equity;
                        obj.AvailableBalance = pRspQryTradingAccount.AvailableBalance;
                        obj.WithdrawBalance = pRspQryTradingAccount.WithdrawBalance;
                        obj.Margin = pRspQryTradingAccount.Margin;
                        obj.RiskDegree = pRspQryTradingAccount.RiskDegree;
                        obj.Premium = pRspQryTradingAccount.Premium;
                        obj.Commission = pRspQryTradingAccount.Commission;
                        obj.FrozenMargin = pRspQryTradingAccount.FrozenMargin;
                        obj.FrozenPremium = pRspQryTradingAccount.FrozenPremium;
                        obj.FrozenCommission = pRspQryTradingAccount.FrozenCommission;
                        obj.CloseProfit = pRspQryTradingAccount.CloseProfit;
                        obj.PositionProfit = pRspQryTradingAccount.PositionProfit;
                        obj.CloseProfitByDate = pRspQryTradingAccount.CloseProfitByDate;
                        obj.PositionProfitByDate = pRspQryTradingAccount.PositionProfitByDate;
                        obj.Deposit = pRspQryTradingAccount.Deposit;
                        obj.Withdraw = pRspQryTradingAccount.Withdraw;
                        obj.FundMortgage = pRspQryTradingAccount.FundMortgage;
                        obj.WarrantMortgage = pRspQryTradingAccount.WarrantMortgage;
                        obj.FrozenBalance = pRspQryTradingAccount.FrozenBalance;
                        obj.UnFrozenBalance = pRspQryTradingAccount.UnFrozenBalance;
                        // The currency id is passed on as a single character by casting its value,
                        // with no handling of a zero id. The futures branch below does handle
                        // zero.
                        obj.MoneyType = (char)pRspQryTradingAccount.CurrencyID;
                        obj.HedgeRiskDegree = pRspQryTradingAccount.HedgeRiskDegree;
                    }

                    ((Action<SpeedRspQryTradingAccountField, bool>)info.callback)?.Invoke(obj, bIsLast);
                    return;
                }
                else if (this.loginUser.BusiType == BusiType.BusiSecu)//HS security
                {
                    // The securities model has fields the native record does not carry. The branch
                    // fills them with zero or an empty string explicitly, so callers see fixed
                    // values rather than whatever the model's defaults are.
                    RspSecuQryFund obj = new RspSecuQryFund();
                    obj.ErrorNo = pRspInfo?.ErrorID ?? 0;
                    obj.ErrorInfo = pRspInfo?.ErrorMsg;
                    obj.RequestID = (int)info.param;
                    if (pRspQryTradingAccount != null)
                    {
                        obj.BranchNo = 0;
                        // The native AccountID fills both PtinvestAccount and TradeUnit, since the
                        // record has only one account field.
                        obj.PtinvestAccount = pRspQryTradingAccount.AccountID;
                        obj.TradeUnit = pRspQryTradingAccount.AccountID;
                        // This branch formats the currency id with ToString, whereas the other two
                        // branches build the money type by casting the id to a character.
                        obj.MoneyType = pRspQryTradingAccount.CurrencyID.ToString();
                        obj.TotalAsset = 0;
                        obj.SumIncome = 0;
                        // Only the fund equity, equity, available balance and withdrawable balance
                        // come from the record. Every other numeric field in this branch is a
                        // constant zero.
                        obj.MarketValue = pRspQryTradingAccount.FundEquity;
                        obj.CurrentBalance = pRspQryTradingAccount.Equity;
                        obj.EnableBalance = pRspQryTradingAccount.AvailableBalance;
                        obj.FrozenBalance = 0;
                        obj.UnFrozenBalance = 0;
                        obj.FundBalance = 0;
                        obj.PositionStr = "";
                        obj.EntrustBuyBalance = 0;
                        obj.FetchBalance = pRspQryTradingAccount.WithdrawBalance;
                        obj.RealBuyBalance = 0;
                    }

                    ((Action<RspSecuQryFund, bool>)info.callback)?.Invoke(obj, bIsLast);
                    return;
                }
                else//HS future
                {
                    // Futures result. The yesterday values (Yd fields) go into the Begin fields,
                    // and today's figures go into the plain ones.
                    RspFutuQryFund obj = new RspFutuQryFund();
                    obj.ErrorNo = pRspInfo?.ErrorID ?? 0;
                    obj.ErrorInfo = pRspInfo?.ErrorMsg;
                    obj.RequestID = (int)info.param;
                    if (pRspQryTradingAccount != null)
                    {
                        obj.FundAccount = pRspQryTradingAccount.AccountID;
                        obj.BeginBalance = pRspQryTradingAccount.YdBalance;
                        obj.BeginHoldMargin = pRspQryTradingAccount.YdPositionMargin;
                        obj.BeginEquityBalance = pRspQryTradingAccount.YdFundEquity;
                        obj.BeginFutuImpawnBalance = pRspQryTradingAccount.YdWarrantMortgage;
                        obj.EquityBalance = pRspQryTradingAccount.FundEquity;
                        obj.DynaMarketValue = pRspQryTradingAccount.OptionsMarketValue;
                        obj.MarketBalance = pRspQryTradingAccount.Equity;
                        obj.EnableBalance = pRspQryTradingAccount.AvailableBalance;
                        obj.FetchBalance = pRspQryTradingAccount.WithdrawBalance;
                        obj.HoldMargin = pRspQryTradingAccount.Margin;
                        // The pre-entrust balance is the sum of the three frozen amounts. For
                        // example, a frozen margin of 1000, a frozen premium of 200 and a frozen
                        // commission of 15 give 1215. The three amounts are also copied
                        // individually on the following lines.
                        obj.PreEntrustBalance = pRspQryTradingAccount.FrozenMargin + pRspQryTradingAccount.FrozenPremium + pRspQryTradingAccount.FrozenCommission;
                        obj.FrozenMargin = pRspQryTradingAccount.FrozenMargin;
                        obj.FrozenPremium = pRspQryTradingAccount.FrozenPremium;
                        obj.FrozenCommission = pRspQryTradingAccount.FrozenCommission;
                        obj.ClientRiskRate = pRspQryTradingAccount.RiskDegree;
                        obj.Premium = pRspQryTradingAccount.Premium;
                        obj.BusinessFare = pRspQryTradingAccount.Commission;
                        // The mapping is crossed on purpose in the code: the ByDate profits fill
                        // DropIncome and HoldIncome, and the plain CloseProfit and PositionProfit
                        // fill the Float fields. Keep this pairing when editing, because callers
                        // read these fields by the model's names.
                        obj.DropIncome = pRspQryTradingAccount.CloseProfitByDate;
                        obj.HoldIncome = pRspQryTradingAccount.PositionProfitByDate;
                        obj.DropIncomeFloat = pRspQryTradingAccount.CloseProfit;
                        obj.HoldIncomeFloat = pRspQryTradingAccount.PositionProfit;
                        obj.InBalance = pRspQryTradingAccount.Deposit;
                        obj.OutBalance = pRspQryTradingAccount.Withdraw;
                        obj.InImpawnBalance = pRspQryTradingAccount.FundMortgage;
                        obj.FutuImpawnBalance = pRspQryTradingAccount.WarrantMortgage;
                        obj.FrozenBalance = pRspQryTradingAccount.FrozenBalance;
                        obj.UnFrozenBalance = pRspQryTradingAccount.UnFrozenBalance;
                        //SW-7增加币种ID=0获取当前本地币种，兼容新消息盘面
                        if (pRspQryTradingAccount.CurrencyID == 0)
                        {
                            // A zero currency id is replaced by the fixed character code 1052, so
                            // the money type never becomes a NUL character. Any other id is cast
                            // straight to a one-character string. For example, an id whose value
                            // equals 'A' yields "A".
                            obj.MoneyType = "" + (char)1052;
                        }
                        else
                        {
                          obj.MoneyType = "" + (char)pRspQryTradingAccount.CurrencyID;
                        }
                    }

                    ((Action<RspFutuQryFund, bool>)info.callback)?.Invoke(obj, bIsLast);
                    return;
                }
            }
        }

        /// <summary>
        /// Maps one order record into RspQryOrder and stamps it with the current login user and
        /// that user's broker id. NoInlining keeps each of these handlers as its own method frame,
        /// which the JIT would otherwise be free to fold into callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQryOrder(TALBERIAInsOrderField pRspQryOrder, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            // The lookup works the same as in the fund query: without a registration for this
            // request id and packet, nothing is built or reported.
            DelegateInfo info = this.delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (info != null)
            {
                RspQryOrder obj = new RspQryOrder();
                obj.ErrorNo = pRspInfo?.ErrorID ?? 0;
                obj.ErrorInfo = pRspInfo?.ErrorMsg;
                obj.UserInfo = this.loginUser;
                if (pRspQryOrder != null)
                {
                    obj.BrokerId = loginUser.BrokerID;
                    obj.FundAccount = pRspQryOrder.AccountID;//HSTraderAPI中FundAccount和Account活得字段相同,和头部文档定义的有出入
                    obj.ConfirmId = pRspQryOrder.OrderSysID;
                    int entrustNo;
                    // TryParse leaves 0 in its out argument on failure. A broker order id that is
                    // empty, non-numeric or beyond the int range becomes entrust number 0: "A17"
                    // gives 0, and "3000000000" overflows and gives 0. A value such as "1042"
                    // becomes 1042.
                    int.TryParse(pRspQryOrder.BrokerOrderID, out entrustNo);
                    obj.EntrustNo = entrustNo;
                    obj.SessionNo = pRspQryOrder.SessionID;
                    obj.EntrustReference = pRspQryOrder.OrderRef;
                    obj.ExchangeType = pRspQryOrder.ExchangeID.ExchangeIdToLocal();
                    obj.EntrustCode = pRspQryOrder.InstrumentID;
                    obj.EntrustBs = (char)pRspQryOrder.Direction;
                    obj.EntrustKp = (char)pRspQryOrder.OffsetFlag;
                    // A hedge type whose numeric value is zero is replaced by character code 45,
                    // so the field is never a NUL character. Any other value is cast through
                    // unchanged.
                    obj.Hedge = (char)((ushort)pRspQryOrder.HedgeType == 0 ? 45 : pRspQryOrder.HedgeType);
                    obj.EntrustPrice = pRspQryOrder.OrderPrice;
                    // The order, trade and cancel volumes are converted with explicit int casts.
                    // The resting-volume arithmetic below works on these converted values.
                    obj.EntrustAmount = (int)pRspQryOrder.OrderVolume;
                    obj.EntrustStatus = (char)pRspQryOrder.OrderStatus;
                    obj.BusinessAmount = (int)pRspQryOrder.TradeVolume;
                    obj.WithdrawAmount = (int)pRspQryOrder.CancelVolume;
                    // The resting volume is derived from the three int fields already assigned
                    // above, so those assignments must stay ahead of this line. For example, 10
                    // entrusted, 3 traded and 2 cancelled leave 5. The result is not checked and
                    // can go negative if the source volumes disagree.
                    obj.GuadanAmount = obj.EntrustAmount - obj.BusinessAmount - obj.WithdrawAmount;//尚欠缺费用未知两个字段
                    obj.BusinessPrice = pRspQryOrder.TradePrice;
                    // InsertDate becomes CurrDate and TradingDay becomes InitDate. The trade query
                    // below uses the same pairing, with TradeDate as CurrDate.
                    obj.CurrDate = pRspQryOrder.InsertDate;
                    obj.InitDate = pRspQryOrder.TradingDay;
                    obj.EntrustTime = pRspQryOrder.InsertTime;
                    obj.OrderCommand = pRspQryOrder.OrderCommand;
                    obj.FexMinVolume = (int)pRspQryOrder.MinVolume;
                    obj.SpringPrice = pRspQryOrder.SpringPrice;
                    obj.ForcecloseReason = (char)pRspQryOrder.ForceCloseReason;
                    obj.UnderlyingCode = pRspQryOrder.UnderlyingInstrID;
                    // The swap flag is folded into WeaveType: '1' gives '6', and any other flag
                    // value gives '0'.
                    if (pRspQryOrder.SwapOrderFlag == '1')//方便用户区分当前返回的订单是否是掉期订单
                    {
                        obj.WeaveType = '6';
                    }
                    else
                    {
                        obj.WeaveType = '0';
                    }
                    obj.CombPositionID = pRspQryOrder.CombPositionID;
                    obj.ErrorMessage = pRspQryOrder.ErrorMsg;
                }
                ((Action<RspQryOrder, bool>)info.callback)?.Invoke(obj, bIsLast);
            }
        }

        /// <summary>
        /// Maps one trade record into RspQryBusiness for the trade query callback. It carries the
        /// registration's request id and the login user and broker.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQryTrade(TALBERIAInsTradeField pRspQryTrade, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            DelegateInfo info = this.delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (info != null)
            {
                RspQryBusiness obj = new RspQryBusiness();
                obj.ErrorNo = pRspInfo?.ErrorID ?? 0;
                obj.ErrorInfo = pRspInfo?.ErrorMsg;
                obj.RequestID = (int)info.param;
                obj.UserInfo = this.loginUser;
                if (pRspQryTrade != null)
                {
                    obj.BrokerId = loginUser.BrokerID;
                    obj.FundAccount = pRspQryTrade.AccountID; //HSTraderAPI中FundAccount和Account活得字段相同,和头部文档定义的有出入
                    obj.BusinessId = pRspQryTrade.TradeID;
                    int entrustNo = 0;
                    // This uses the same parsing rule as the order query: a non-numeric or
                    // out-of-range broker order id yields entrust number 0.
                    int.TryParse(pRspQryTrade.BrokerOrderID, out entrustNo);
                    obj.EntrustNo = entrustNo;
                    obj.SessionNo = pRspQryTrade.SessionID;
                    obj.EntrustReference = pRspQryTrade.OrderRef;
                    obj.ExchangeType = pRspQryTrade.ExchangeID.ExchangeIdToLocal();
                    obj.EntrustCode = pRspQryTrade.InstrumentID;
                    obj.EntrustBs = (char)pRspQryTrade.Direction;
                    obj.EntrustKp = (char)pRspQryTrade.OffsetFlag;
                    // Here the hedge type is cast as it is, without the zero substitution that the
                    // order query applies.
                    obj.HedgeType = (char)pRspQryTrade.HedgeType;
                    obj.BusinessAmount = (int)pRspQryTrade.TradeVolume;
                    obj.BusinessPrice = pRspQryTrade.TradePrice;
                    obj.InitDate = pRspQryTrade.TradingDay;
                    obj.BusinessTime = pRspQryTrade.TradeTime;
                    // The trade's commission is reported as BusinessFare, the same model name the
                    // futures fund result uses for commission.
                    obj.BusinessFare = pRspQryTrade.Commission;
                    obj.CurrDate = pRspQryTrade.TradeDate;
                    obj.CombPositionID = pRspQryTrade.CombPositionID;
                    obj.CloseProfit = pRspQryTrade.CloseProfit;
                    obj.CloseProfitByDate = pRspQryTrade.CloseProfitByDate;
                }
                ((Action<RspQryBusiness, bool>)info.callback)?.Invoke(obj, bIsLast);
            }
        }

        /// <summary>
        /// Maps an exercise record into RspExpireSerialQry. The error fields and request id are set
        /// after the payload copy, so they are present whether or not a record came back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQryExercise(TALBERIAInsExerciseField pRspQryExercise, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            DelegateInfo info = this.delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (info != null)
            {
                RspExpireSerialQry obj = new RspExpireSerialQry();
                if (pRspQryExercise != null)
                {
                    obj.AccountID = pRspQryExercise.AccountID;
                    obj.ExchangeID = pRspQryExercise.ExchangeID.ExchangeIdToLocal();
                    obj.BrokerOrderID = pRspQryExercise.BrokerOrderID;
                    obj.ExerciseOrderSysID = pRspQryExercise.ExerciseOrderSysID;
                    obj.ExerciseRef = pRspQryExercise.ExerciseRef;
                    obj.ExerciseType = (char)pRspQryExercise.ExerciseType;
                    obj.HedgeType = (char)pRspQryExercise.HedgeType;
                    obj.InsertDate = pRspQryExercise.InsertDate;
                    obj.InsertTime = pRspQryExercise.InsertTime;
                    obj.InstrumentID = pRspQryExercise.InstrumentID;
                    obj.OrderVolume = pRspQryExercise.OrderVolume;
                    obj.OrderSource = (char)pRspQryExercise.OrderSource;
                    obj.OrderStatus = (char)pRspQryExercise.OrderStatus;
                    obj.SessionID = pRspQryExercise.SessionID;
                    obj.UnderlyingInstrID = pRspQryExercise.UnderlyingInstrID;
                    // The exercise record supplies no position direction, so a blank character is
                    // always stored.
                    obj.PositionDirection = ' ';
                    obj.ErrorMsg = pRspQryExercise.ErrorMsg;
                    // The exercise's pre-frozen margin and commission go into the model's plain
                    // FrozenMargin and FrozenCommission fields.
                    obj.FrozenMargin = pRspQryExercise.ExercisePreFrozenMargin;
                    obj.FrozenCommission = pRspQryExercise.ExercisePreFrozenCommission;
                }
                obj.ErrorNo = pRspInfo?.ErrorID ?? 0;
                obj.ErrorInfo = pRspInfo?.ErrorMsg;
                obj.RequestID = (int)info.param;
                ((Action<RspExpireSerialQry, bool>)info.callback)?.Invoke(obj, bIsLast);
            }
        }

        /// <summary>
        /// Maps a lock record. The record's insert time becomes LockTime, and its order volume
        /// becomes LockVolume.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQryLock(TALBERIAInsLockField pRspQryLock, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            DelegateInfo info = this.delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (info != null)
            {
                RspQryLockField obj = new RspQryLockField();
                if (pRspQryLock != null)
                {
                    obj.AccountID = pRspQryLock.AccountID;
                    obj.ErrorMsg = pRspQryLock.ErrorMsg;
                    obj.ExchangeID = pRspQryLock.ExchangeID.ExchangeIdToLocal();
                    obj.LockOrderSysID = pRspQryLock.LockOrderSysID;
                    obj.LockTime = pRspQryLock.InsertTime;
                    obj.LockType = (char)pRspQryLock.LockType;
                    obj.LockVolume = pRspQryLock.OrderVolume;
                    obj.OrderSource = (char)pRspQryLock.OrderSource;
                    obj.OrderStatus = (char)pRspQryLock.OrderStatus;
                    obj.TradingDay = pRspQryLock.TradingDay;
                    obj.UnderlyingInstrID = pRspQryLock.UnderlyingInstrID;
                }
                obj.ErrorNo = pRspInfo?.ErrorID ?? 0;
                obj.ErrorInfo = pRspInfo?.ErrorMsg;
                obj.RequestID = (int)info.param;
                ((Action<RspQryLockField, bool>)info.callback)?.Invoke(obj, bIsLast);
            }
        }

        /// <summary>
        /// Maps a combination action record. Enumerated fields such as direction, combination
        /// direction, status, source and both hedge types are cast to single characters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQryCombAction(TALBERIAInsCombActionField pRspQryCombAction, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            DelegateInfo info = this.delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (info != null)
            {
                RspQryCombActionField obj = new RspQryCombActionField();
                if (pRspQryCombAction != null)
                {
                    obj.AccountID = pRspQryCombAction.AccountID;
                    obj.ExchangeID = pRspQryCombAction.ExchangeID.ExchangeIdToLocal();
                    obj.CombOrderSysID = pRspQryCombAction.CombOrderSysID;
                    obj.CombPositionID = pRspQryCombAction.CombPositionID;
                    obj.InstrumentID = pRspQryCombAction.InstrumentID;
                    obj.CombStrategyID = pRspQryCombAction.CombStrategyID;
                    obj.Direction = (char)pRspQryCombAction.Direction;
                    obj.CombDirection = (char)pRspQryCombAction.CombDirection;
                    obj.HedgeType = (char)pRspQryCombAction.HedgeType;
                    obj.OrderVolume = pRspQryCombAction.OrderVolume;
                    obj.OrderStatus = (char)pRspQryCombAction.OrderStatus;
                    obj.TradingDay = pRspQryCombAction.TradingDay;
                    obj.InsertDate = pRspQryCombAction.InsertDate;
                    obj.InsertTime = pRspQryCombAction.InsertTime;
                    obj.ErrorMsg = pRspQryCombAction.ErrorMsg;
                    obj.OrderSource = (char)pRspQryCombAction.OrderSource;
                    obj.SecondHedgeType = (char)pRspQryCombAction.SecondHedgeType;
                    // The record's position margin is stored under the model's HoldMargin name.
                    obj.HoldMargin = pRspQryCombAction.PositionMargin;
                }
                obj.ErrorNo = pRspInfo?.ErrorID ?? 0;
                obj.ErrorInfo = pRspInfo?.ErrorMsg;
                obj.RequestID = (int)info.param;
                ((Action<RspQryCombActionField, bool>)info.callback)?.Invoke(obj, bIsLast);
            }
        }

        /// <summary>
        /// Maps one combined position detail record; its error fields and request id are set before
        /// the payload, as in the fund query.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQryCombActionPosition(TALBERIAInsRspQryCombActionPositionField pRspQryPositionCombineDetail, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            DelegateInfo info = this.delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (info != null)
            {
                RspQryPositionCombineDetailField obj = new RspQryPositionCombineDetailField();
                obj.ErrorNo = pRspInfo?.ErrorID ?? 0;
                obj.ErrorInfo = pRspInfo?.ErrorMsg;
                obj.RequestID = (int)info.param;
                if (pRspQryPositionCombineDetail != null)
                {
                    // AccountID comes from the login user rather than from the record, so it
                    // reflects whichever account is logged in on this connection.
                    obj.AccountID = this.loginUser.AccountID;
                    obj.CombPositionID = pRspQryPositionCombineDetail.CombPositionID;
                    obj.ExchangeID = pRspQryPositionCombineDetail.ExchangeID.ExchangeIdToLocal();
                    obj.InstrumentID = pRspQryPositionCombineDetail.InstrumentID;
                    obj.CombStrategyID = pRspQryPositionCombineDetail.CombStrategyID;
                    obj.HedgeType = (char)pRspQryPositionCombineDetail.HedgeType;
                    obj.Direction = (char)pRspQryPositionCombineDetail.Direction;
                    obj.YdPositionVolume = pRspQryPositionCombineDetail.YdPositionVolume;
                    obj.AvailablePositionVolume = pRspQryPositionCombineDetail.AvailablePositionVolume;
                    obj.TotalCombVolume = pRspQryPositionCombineDetail.TotalCombVolume;
                    obj.TotalSplitVolume = pRspQryPositionCombineDetail.TotalSplitVolume;
                    obj.PositionMargin = pRspQryPositionCombineDetail.PositionMargin;
                    obj.OpenDate = pRspQryPositionCombineDetail.OpenDate;
                    obj.SecondHedgeType = (char)pRspQryPositionCombineDetail.SecondHedgeType;
                }
                ((Action<RspQryPositionCombineDetailField, bool>)info.callback)?.Invoke(obj, bIsLast);
            }
        }

        /// <summary>
        /// Maps covered-short figures for an underlying: the covered short, lock and estimated
        /// short volumes, plus the message text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQryCoveredShort(TALBERIAInsRspQryCoveredShortField pRspQryCoveredShort, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            DelegateInfo info = this.delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (info != null)
            {
                RspQryCoveredShortField obj = new RspQryCoveredShortField();
                if (pRspQryCoveredShort != null)
                {
                    obj.AccountID = pRspQryCoveredShort.AccountID;
                    obj.CoveredEstimateShortVolume = pRspQryCoveredShort.CoveredEstimateShortVolume;
                    obj.CoveredLockVolume = pRspQryCoveredShort.CoveredLockVolume;
                    obj.CoveredShortVolume = pRspQryCoveredShort.CoveredShortVolume;
                    obj.ExchangeID = pRspQryCoveredShort.ExchangeID.ExchangeIdToLocal();
                    obj.MsgContent = pRspQryCoveredShort.MsgContent;
                    obj.UnderlyingInstrID = pRspQryCoveredShort.UnderlyingInstrID;
                }

                obj.ErrorNo = pRspInfo?.ErrorID ?? 0;
                obj.ErrorInfo = pRspInfo?.ErrorMsg;
                obj.RequestID = (int)info.param;
                ((Action<RspQryCoveredShortField, bool>)info.callback)?.Invoke(obj, bIsLast);
            }
        }

        /// <summary>
        /// Maps an exercise assignment record, including the exercise and delivery volumes, frozen
        /// and settlement balances, and option and position types cast to characters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQryExerciseAssign(TALBERIAInsRspQryExerciseAssignField pRspQryExerciseAssign, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            DelegateInfo info = this.delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (info != null)
            {
                RspQryExerciseAssignField obj = new RspQryExerciseAssignField();
                if (pRspQryExerciseAssign != null)
                {
                    obj.AccountID = pRspQryExerciseAssign.AccountID;
                    obj.DeliveryVolume = pRspQryExerciseAssign.DeliveryVolume;
                    obj.ExchangeID = pRspQryExerciseAssign.ExchangeID.ExchangeIdToLocal();
                    obj.ExerciseFrozenBalance = pRspQryExerciseAssign.ExerciseFrozenBalance;
                    obj.ExercisePrice = pRspQryExerciseAssign.ExercisePrice;
                    obj.ExerciseVolume = pRspQryExerciseAssign.ExerciseVolume;
                    obj.InstrumentID = pRspQryExerciseAssign.InstrumentID;
                    obj.OptionsType = (char)pRspQryExerciseAssign.OptionsType;
                    obj.PositionType = (char)pRspQryExerciseAssign.PositionType;
                    obj.SettlementBalance = pRspQryExerciseAssign.SettlementBalance;
                    obj.UnderlyingInstrID = pRspQryExerciseAssign.UnderlyingInstrID;
                }

                obj.ErrorNo = pRspInfo?.ErrorID ?? 0;
                obj.ErrorInfo = pRspInfo?.ErrorMsg;
                obj.RequestID = (int)info.param;
                ((Action<RspQryExerciseAssignField, bool>)info.callback)?.Invoke(obj, bIsLast);
            }
        }

        /// <summary>
        /// Handles the reply to a bank transfer request. Only the transfer serial id is taken from
        /// the payload, into EntrustNo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspTransfer(TALBERIAInsRspTransferField pRspTransfer, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            DelegateInfo info = this.delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (info != null)
            {
                RspBankTransfer obj = new RspBankTransfer();
                if (pRspTransfer != null)
                {
                    obj.EntrustNo = pRspTransfer.TransferSerialID;
                }
                obj.ErrorNo = pRspInfo?.ErrorID ?? 0;
                obj.ErrorInfo = pRspInfo?.ErrorMsg;
                // After this line the callback is started with BeginInvoke, so it runs
                // asynchronously and this handler returns without waiting for it. The flag passed
                // is always true, whatever bIsLast was, and the callback may run after later
                // responses have already been handled.
                obj.RequestID = (int)info.param;
                ((Action<RspBankTransfer, bool>)info.callback)?.BeginInvoke(obj, true, null, null);
            }
        }

        /// <summary>
        /// Maps one bank transfer history record into RspBanktransferQry for the transfer query
        /// callback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQryTransfer(TALBERIAInsTransferField pRspQryTransfer, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            DelegateInfo info = this.delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (info != null)
            {
                RspBanktransferQry obj = new RspBanktransferQry();
                obj.ErrorNo = pRspInfo?.ErrorID ?? 0;
                obj.ErrorInfo = pRspInfo?.ErrorMsg;
                obj.RequestID = (int)info.param;
                if (pRspQryTransfer != null)
                {
                    obj.EntrustNo = pRspQryTransfer.TransferSerialID;
                    obj.BankNo = pRspQryTransfer.BankID;
                    obj.BankName = pRspQryTransfer.BankName;
                    obj.TransName = pRspQryTransfer.BusinessName;
                    obj.OccurBalance = pRspQryTransfer.OccurBalance;
                    obj.EntrustTime = pRspQryTransfer.TransferTime;
                    // The transfer status and source are cast to single characters for the model.
                    obj.BktransStatus = (char)pRspQryTransfer.TransferStatus;
                    obj.SourceFlag = (char)pRspQryTransfer.TransferSource;
                    // The currency becomes a one-character string built by casting the id, as in
                    // the futures fund result but without its zero substitution.
                    obj.MoneyType = "" + (char)pRspQryTransfer.CurrencyID;
                    obj.Remark = pRspQryTransfer.Remarks;
                }

                ((Action<RspBanktransferQry, bool>)info.callback)?.Invoke(obj, bIsLast);
            }
        }

        /// <summary>
        /// Handles the reply to a bank balance query. Only the transfer serial id is read from the
        /// payload, into SerialNo, alongside the error fields and request id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspQueryBankBalance(TALBERIAInsRspQueryBankBalanceField pRspQueryBankBalance, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            DelegateInfo info = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (info != null)
            {
                RspamtQry rsp = new RspamtQry();
                if (pRspQueryBankBalance != null)
                {
                    rsp.SerialNo = pRspQueryBankBalance.TransferSerialID;
                }
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                // As in the other handlers, the registration's param must be a boxed int for this
                // cast to succeed.
                rsp.RequestID = (int)info.param;
                ((Action<RspamtQry, bool>)info.callback)?.Invoke(rsp, bIsLast);
            }
        }
    }
}
