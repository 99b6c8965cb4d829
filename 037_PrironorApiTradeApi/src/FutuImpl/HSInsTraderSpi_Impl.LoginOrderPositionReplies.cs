/*
 * Converts the trading API's reply callbacks for login, password change, account query, order and
 * withdrawal, exercise, lock, offset setting, combination, volume queries and position queries
 * into the application's response objects. Each handler with a body first asks delegateContainer
 * for the pending callback stored under the request number and the last-packet flag; a null
 * container or a null result drops the reply. Otherwise it creates a response, copies the error
 * code and message, restores the caller's request id from the stored param, copies payload fields
 * when a payload is present, and invokes the stored delegate with the response and a last flag.
 * The login handler also writes the shared loginUser and, on success, hands it to the OrderRefMgr
 * singleton.
 */
using System;
using CLRHSInsTraderApi;
using Prironor.Api.TradeApi.Extend;
using Prironor.DataModel.Common;
using Prironor.Common.Extend;
using Prironor.DataModel.Request;
using Prironor.Common.Utilities;
using Prironor.DataModel.Rsponse;
using System.Runtime.CompilerServices;

namespace Prironor.Api.TradeApi.FutuImpl
{
    public partial class HSInsTraderSpi_Impl : CCLRHSInsTraderSpi
    {
        /// <summary>
        /// Handles the login reply by building an RspLogin for the caller and, when a payload is
        /// present, copying session data into the shared loginUser as well.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void OnRspOperLogin(TALBERIAInsRspOperLoginField pRspOperLogin, TALBERIAInsRspInfoField pRspInfo, Int32 nRequestID, bool bIsLast)
        {
            // The lookup is keyed by the request number as a decimal string, so request 17 is
            // looked up as "17"; when nothing comes back the handler ends without creating a
            // response.
            var callbackInfo = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (callbackInfo != null)
            {
                // The finished response is delivered with BeginInvoke, which queues the delegate
                // asynchronously so this callback returns without waiting for the consumer, and
                // the last flag passed is always true whatever bIsLast says.
                RspLogin rsp = new RspLogin();
                // A missing info block reads as success: ErrorNo falls back to 0 and ErrorInfo to
                // null, a pattern repeated by every handler below.
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                // param must hold a boxed int here; unboxing throws InvalidCastException for any
                // other type and NullReferenceException for null, before the delegate is reached.
                rsp.RequestID = (int)callbackInfo.param;
                if (pRspOperLogin != null)
                {
                    rsp.InitDate = pRspOperLogin.TradingDay;
                    rsp.LastDate = pRspOperLogin.PreTradingDay;
                    rsp.BranchNo = pRspOperLogin.BranchID;
                    rsp.OperatorName = pRspOperLogin.UserName;
                    rsp.OperatorNo = pRspOperLogin.OperatorID;
                    // OperatorID fills both OperatorNo and AccountContent, and UserName fills both
                    // OperatorName and AccountName, so the login response reports the operator
                    // identity in its operator fields and its account fields alike.
                    rsp.AccountContent = pRspOperLogin.OperatorID;
                    rsp.AccountName = pRspOperLogin.UserName;
                    rsp.SessionNo = pRspOperLogin.SessionID;
                    rsp.MaxOrderRef = pRspOperLogin.MaxOrderRef;
                    // Flag values are cast straight to char with no lookup, so an underlying value
                    // of 49 arrives as '1'.
                    rsp.TabconfirmFlag = (char)pRspOperLogin.BillConfirmFlag;
                    rsp.PasswordRiskTips = (char) pRspOperLogin.PasswordRiskType;

                    // loginUser is class-level state shared with the rest of the partial class;
                    // these assignments run whenever a payload arrives, before the error check, so
                    // a rejected login that still carries a payload overwrites them too.
                    loginUser.AccountName = pRspOperLogin.UserName;
                    loginUser.InitDate = pRspOperLogin.TradingDay;
                    loginUser.LastDate = pRspOperLogin.PreTradingDay;
                    loginUser.BranchNo = pRspOperLogin.BranchID;
                    loginUser.SessionID = pRspOperLogin.SessionID;
                    loginUser.MaxOrderRef = pRspOperLogin.MaxOrderRef;

                    // OrderRefMgr.GetInstance().Init receives loginUser only when the payload is
                    // present and ErrorNo is 0; a failed login leaves the order reference manager
                    // as it was.
                    if (rsp.ErrorNo == 0)
                    {
                        OrderRefMgr.GetInstance().Init(loginUser);
                    }
                }

                ((Action<RspLogin, bool>)callbackInfo.callback)?.BeginInvoke(rsp, true, null, null);
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void OnRspOperLogout(TALBERIAInsRspOperLogoutField pRspOperLogout, TALBERIAInsRspInfoField pRspInfo, Int32 nRequestID, bool bIsLast)
        {
        }

        /// <summary>
        /// Reports only the outcome of a password change: the payload argument is never read.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void OnRspOperPasswordUpdate(TALBERIAInsRspOperPasswordUpdateField pRspOperPasswordUpdate, TALBERIAInsRspInfoField pRspInfo, Int32 nRequestID, bool bIsLast)
        {
            var callbackInfo = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (callbackInfo != null)
            {
                // The delegate is invoked synchronously on the calling thread, with true as the
                // last flag regardless of bIsLast.
                RspClientPwdMod rsp = new RspClientPwdMod();
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                rsp.RequestID = (int)callbackInfo.param;

                ((Action<RspClientPwdMod, bool>)callbackInfo.callback)?.Invoke(rsp, true);
            }
        }

        /// <summary>
        /// Maps one account record into RspQryEnableAccount; like the login reply it is delivered
        /// through BeginInvoke with true as the last flag, so the flag does not reflect bIsLast.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void OnRspQryAccount(TALBERIAInsRspQryAccountField pRspQryAccount, TALBERIAInsRspInfoField pRspInfo, Int32 nRequestID, bool bIsLast)
        {
            var callbackInfo = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (callbackInfo != null)
            {
                RspQryEnableAccount rsp = new RspQryEnableAccount();
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                rsp.RequestID = (int)callbackInfo.param;
                if (pRspQryAccount != null)
                {
                    rsp.BranchNo = pRspQryAccount.BranchID;
                    rsp.FundAccout = pRspQryAccount.AccountID;
                    // AssetProperty is cast to char, so its underlying numeric value becomes the
                    // character with that code.
                    rsp.AssetProp = (char)pRspQryAccount.AssetProperty;
                    rsp.ClientName = pRspQryAccount.UserName;
                }

                ((Action<RspQryEnableAccount, bool>)callbackInfo.callback)?.BeginInvoke(rsp, true, null, null);
            }
        }

        /// <summary>
        /// Maps an order-insert reply to RspEntrust and passes bIsLast through unchanged, calling
        /// the delegate synchronously.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void OnRspOrderInsert(TALBERIAInsRspOrderInsertField pRspOrderInsert, TALBERIAInsRspInfoField pRspInfo, Int32 nRequestID, bool bIsLast)
        {
            var callbackInfo = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (callbackInfo != null)
            {
                RspEntrust rsp = new RspEntrust();
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                rsp.RequestID = (int)callbackInfo.param;
                if (pRspOrderInsert != null)
                {
                    rsp.FundAccount = pRspOrderInsert.AccountID;
                    int num = 0;
                    // BrokerOrderID arrives as a string; "12345" sets EntrustNo to 12345, while an
                    // empty, non-numeric or out-of-range value fails TryParse and EntrustNo keeps
                    // the response's default.
                    if (int.TryParse(pRspOrderInsert.BrokerOrderID, out num))
                    {
                        rsp.EntrustNo = num;
                    }
                    rsp.EntrustReference = pRspOrderInsert.OrderRef;
                    rsp.EntrustCode = pRspOrderInsert.InstrumentID;
                    // The exchange id passes through the ExchangeIdToLocal extension rather than
                    // being copied as it stands; the offset-setting handlers further down copy
                    // ExchangeID unchanged instead.
                    rsp.ExchangeType = pRspOrderInsert.ExchangeID.ExchangeIdToLocal();
                    rsp.EntrustBs = (char)pRspOrderInsert.Direction;
                    rsp.EntrustKp = (char)pRspOrderInsert.OffsetFlag;
                    rsp.HedgeType = (char)pRspOrderInsert.HedgeType;
                    rsp.EntrustPrice = pRspOrderInsert.OrderPrice;
                    // OrderVolume is cast to int for EntrustAmount, as are the other volumes this
                    // file stores in int fields.
                    rsp.EntrustAmount = (int)pRspOrderInsert.OrderVolume;
                    rsp.EntrustStatus =(char) (pRspOrderInsert.OrderStatus);
                    rsp.EntrustTime = pRspOrderInsert.InsertTime;
                    rsp.CombPositionID = pRspOrderInsert.CombPositionID;
                }

                ((Action<RspEntrust, bool>)callbackInfo.callback)?.Invoke(rsp, bIsLast);
            }
        }

        /// <summary>
        /// Handles the cancel (order action) reply, whose stored param is the original
        /// ReqWithdrawField rather than a boxed int.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void OnRspOrderAction(TALBERIAInsRspOrderActionField pRspOrderAction, TALBERIAInsRspInfoField pRspInfo, Int32 nRequestID, bool bIsLast)
        {
            var callbackInfo = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (callbackInfo != null)
            {
                // The as-cast yields null when param is not a ReqWithdrawField, and every later
                // read of req is null-guarded, so RequestID and EntrustNo then fall back to 0 and
                // EntrustCode to null instead of throwing.
                ReqWithdrawField req = callbackInfo.param as ReqWithdrawField;
                RspWithdraw rsp = new RspWithdraw();
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                // The request id comes from the withdrawal request object itself, not from
                // unboxing param as the other handlers do.
                rsp.RequestID = req?.RequestID ?? 0;
                rsp.EntrustCode = req?.EntrustCode;
                rsp.EntrustNo = req?.EntrustNo ?? 0;
                if (pRspOrderAction != null)
                {
                    // OrderSysID from the reply becomes ConfirmId, while the order number reported
                    // back comes from the request the caller sent.
                    rsp.ConfirmId = pRspOrderAction.OrderSysID;
                    rsp.ExchangeType = pRspOrderAction.ExchangeID.ExchangeIdToLocal();
                    rsp.SessionNo = pRspOrderAction.SessionID;
                    rsp.EntrustReference = pRspOrderAction.OrderRef;
                    rsp.EntrustStatus = (char)pRspOrderAction.OrderStatus;
                    rsp.EntrustTime = pRspOrderAction.InsertTime;
                    rsp.EntrustCode = req?.EntrustCode;
                    // OldEntrustNo repeats the number of the order being withdrawn and is only
                    // filled when a payload arrives; EntrustNo holds the same value either way.
                    rsp.OldEntrustNo = req?.EntrustNo ?? 0;
                }

                ((Action<RspWithdraw, bool>)callbackInfo.callback)?.Invoke(rsp, bIsLast);
            }
        }

        /// <summary>
        /// Maps an exercise-order reply to RspExerciseOrderInsertField and forwards bIsLast
        /// unchanged.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void OnRspExerciseOrderInsert(TALBERIAInsRspExerciseOrderInsertField pRspExerciseOrderInsert, TALBERIAInsRspInfoField pRspInfo, Int32 nRequestID, bool bIsLast)
        {
            var callbackInfo = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (callbackInfo != null)
            {
                RspExerciseOrderInsertField rsp = new RspExerciseOrderInsertField();
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                rsp.RequestID = (int)callbackInfo.param;
                if (pRspExerciseOrderInsert != null)
                {
                    rsp.SessionID = pRspExerciseOrderInsert.SessionID;
                    // BrokerOrderID is kept as the raw string here, unlike OnRspOrderInsert, which
                    // parses it into an int.
                    rsp.BrokerOrderID = pRspExerciseOrderInsert.BrokerOrderID;
                    rsp.ExerciseOrderSysID = pRspExerciseOrderInsert.ExerciseOrderSysID;
                    rsp.ExerciseRef = pRspExerciseOrderInsert.ExerciseRef;
                    rsp.ExchangeID = pRspExerciseOrderInsert.ExchangeID.ExchangeIdToLocal();
                    rsp.InstrumentID = pRspExerciseOrderInsert.InstrumentID;
                    rsp.OrderVolume = pRspExerciseOrderInsert.OrderVolume;
                    rsp.ExerciseType = (char)pRspExerciseOrderInsert.ExerciseType;
                    rsp.HedgeType = (char)pRspExerciseOrderInsert.HedgeType;
                    rsp.OrderStatus = (char)pRspExerciseOrderInsert.OrderStatus;
                    rsp.InsertTime = pRspExerciseOrderInsert.InsertTime;
                }

                ((Action<RspExerciseOrderInsertField, bool>)callbackInfo.callback)?.Invoke(rsp, bIsLast);
            }
        }

        /// <summary>
        /// Maps an exercise-cancel reply; unlike most handlers it copies the payload before the
        /// error fields, which makes no difference because the two groups write different
        /// properties.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void OnRspExerciseOrderAction(TALBERIAInsRspExerciseOrderActionField pRspExerciseOrderAction, TALBERIAInsRspInfoField pRspInfo, Int32 nRequestID, bool bIsLast)
        {
            var callbackInfo = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);

            if (callbackInfo != null)
            {
                RspExerciseOrderActionField rsp = new RspExerciseOrderActionField();
                if (pRspExerciseOrderAction != null)
                {
                    rsp.AccountID = pRspExerciseOrderAction.AccountID;
                    rsp.ExchangeID = pRspExerciseOrderAction.ExchangeID.ExchangeIdToLocal();
                    rsp.BrokerOrderID = pRspExerciseOrderAction.BrokerOrderID;
                    rsp.ExerciseOrderSysID = pRspExerciseOrderAction.ExerciseOrderSysID;
                    rsp.ExerciseRef = pRspExerciseOrderAction.ExerciseRef;
                    rsp.OrderStatus = (char)pRspExerciseOrderAction.OrderStatus;
                    rsp.SessionID = pRspExerciseOrderAction.SessionID;
                }
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                // As above, param must be a boxed int or the unboxing cast throws before the
                // callback runs.
                rsp.RequestID = (int)callbackInfo.param;

                ((Action<RspExerciseOrderActionField, bool>)callbackInfo.callback)?.Invoke(rsp, bIsLast);
            }
        }

        /// <summary>
        /// Maps a lock-insert reply to RspLockInsertField, including the underlying account and
        /// instrument, and forwards bIsLast unchanged.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void OnRspLockInsert(TALBERIAInsRspLockInsertField pRspLockInsert, TALBERIAInsRspInfoField pRspInfo, Int32 nRequestID, bool bIsLast)
        {
            var callbackInfo = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (callbackInfo != null)
            {
                RspLockInsertField rsp = new RspLockInsertField();
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                rsp.RequestID = (int)callbackInfo.param;
                if (pRspLockInsert != null)
                {
                    rsp.AccountID = pRspLockInsert.AccountID;
                    rsp.ExchangeID = pRspLockInsert.ExchangeID.ExchangeIdToLocal();
                    rsp.LockOrderSysID = pRspLockInsert.LockOrderSysID;
                    // LockType and OrderStatus are cast to char; the volume is copied without a
                    // cast, unlike the order-insert handler.
                    rsp.LockType = (char)pRspLockInsert.LockType;
                    rsp.InsertTime = pRspLockInsert.InsertTime;
                    rsp.OrderVolume = pRspLockInsert.OrderVolume;
                    rsp.OrderStatus = (char)pRspLockInsert.OrderStatus;
                    rsp.UnderlyingAccountID = pRspLockInsert.UnderlyingAccountID;
                    rsp.UnderlyingInstrID = pRspLockInsert.UnderlyingInstrID;
                }

                ((Action<RspLockInsertField, bool>)callbackInfo.callback)?.Invoke(rsp, bIsLast);
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void OnRspForQuoteInsert(TALBERIAInsRspForQuoteInsertField pRspForQuoteInsert, TALBERIAInsRspInfoField pRspInfo, Int32 nRequestID, bool bIsLast)
        {
        }

        /// <summary>
        /// Maps the option self-close setting reply to RspOptOffsetSet and forwards bIsLast.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void OnRspOptOffsetSet(TALBERIAInsRspOptOffsetSetField pRspOptOffsetSet, TALBERIAInsRspInfoField pRspInfo, Int32 nRequestID, bool bIsLast)
        {
            var callbackInfo = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (callbackInfo != null)
            {
                RspOptOffsetSet rsp = new RspOptOffsetSet();
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                rsp.RequestID = (int)callbackInfo.param;
                if (pRspOptOffsetSet != null)
                {
                    // ExchangeID goes into FutuExchType as received, without ExchangeIdToLocal, so
                    // consumers see the API's own exchange value here, unlike the order handlers.
                    rsp.FutuExchType = pRspOptOffsetSet.ExchangeID;
                    rsp.FutuCode = pRspOptOffsetSet.InstrumentID;
                    rsp.EntrustAmount = (int)pRspOptOffsetSet.OrderVolume;
                    // SelfCloseType is cast to char and stored as OffsetType.
                    rsp.OffsetType = (char)pRspOptOffsetSet.SelfCloseType;
                    rsp.FundAccount = pRspOptOffsetSet.AccountID;
                }

                ((Action<RspOptOffsetSet, bool>)callbackInfo.callback)?.Invoke(rsp, bIsLast);
            }
        }

        /// <summary>
        /// Maps the reply to cancelling a self-close setting into RspOptOffsetAction; it carries no
        /// volume, only account, exchange, instrument and close type.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void OnRspOptOffsetAction(TALBERIAInsRspOptOffsetActionField pRspOptOffsetAction, TALBERIAInsRspInfoField pRspInfo, Int32 nRequestID, bool bIsLast)
        {
            var callbackInfo = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (callbackInfo != null)
            {
                RspOptOffsetAction rsp = new RspOptOffsetAction();
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                rsp.RequestID = (int)callbackInfo.param;
                if (pRspOptOffsetAction != null)
                {
                    rsp.FundAccount = pRspOptOffsetAction.AccountID;
                    // Here too ExchangeID is copied into FutuExchType without ExchangeIdToLocal.
                    rsp.FutuExchType = pRspOptOffsetAction.ExchangeID;
                    rsp.FutuCode = pRspOptOffsetAction.InstrumentID;
                    rsp.OffsetType = (char) pRspOptOffsetAction.SelfCloseType;
                }

                ((Action<RspOptOffsetAction, bool>)callbackInfo.callback)?.Invoke(rsp, bIsLast);
            }
        }

        /// <summary>
        /// Maps a combination-action reply to RspCombActionInsertField and forwards bIsLast.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void OnRspCombActionInsert(TALBERIAInsRspCombActionInsertField pRspCombActionInsert, TALBERIAInsRspInfoField pRspInfo, Int32 nRequestID, bool bIsLast)
        {
            var callbackInfo = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (callbackInfo != null)
            {
                RspCombActionInsertField rsp = new RspCombActionInsertField();
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                rsp.RequestID = (int)callbackInfo.param;
                if (pRspCombActionInsert != null)
                {
                    rsp.AccountID = pRspCombActionInsert.AccountID;
                    rsp.CombOrderSysID = pRspCombActionInsert.CombOrderSysID;
                    rsp.ExchangeID = pRspCombActionInsert.ExchangeID.ExchangeIdToLocal();
                    rsp.InstrumentID = pRspCombActionInsert.InstrumentID;
                    rsp.CombStrategyID = pRspCombActionInsert.CombStrategyID;
                    rsp.CombPositionID = pRspCombActionInsert.CombPositionID;
                    // CombDirection and Direction are separate payload fields and are copied
                    // separately, each cast to char.
                    rsp.CombDirection = (char)pRspCombActionInsert.CombDirection;
                    rsp.OrderVolume = pRspCombActionInsert.OrderVolume;
                    rsp.HedgeType = (char)pRspCombActionInsert.HedgeType;
                    rsp.OrderStatus = (char)pRspCombActionInsert.OrderStatus;
                    rsp.InsertTime = pRspCombActionInsert.InsertTime;
                    rsp.Direction = (char)pRspCombActionInsert.Direction;
                }

                ((Action<RspCombActionInsertField, bool>)callbackInfo.callback)?.Invoke(rsp, bIsLast);
            }
        }

        /// <summary>
        /// Maps the maximum order volume query into RspCheckAmount and reports true as the last
        /// flag whatever bIsLast is.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void OnRspQueryMaxOrderVolume(TALBERIAInsRspQueryMaxOrderVolumeField pRspQueryMaxOrderVolume, TALBERIAInsRspInfoField pRspInfo, Int32 nRequestID, bool bIsLast)
        {
            var callbackInfo = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (callbackInfo != null)
            {
                RspCheckAmount rsp = new RspCheckAmount();
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                rsp.RequestID = (int)callbackInfo.param;
                if (pRspQueryMaxOrderVolume != null)
                {
                    // MaxOrderVolumeUnit becomes EnableAmount and MaxOrderVolume becomes
                    // MaxEntrustAmount, both cast to int.
                    rsp.EnableAmount = (int)pRspQueryMaxOrderVolume.MaxOrderVolumeUnit;
                    rsp.MaxEntrustAmount = (int)pRspQueryMaxOrderVolume.MaxOrderVolume;
                    rsp.CombPositionID = pRspQueryMaxOrderVolume.CombPositionID;
                }

                ((Action<RspCheckAmount, bool>)callbackInfo.callback)?.Invoke(rsp, true);
            }
        }

        /// <summary>
        /// Maps the lockable volume query into RspQryLockVolumeField and forwards bIsLast, so the
        /// consumer sees which packet ends the reply.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void OnRspQueryLockVolume(TALBERIAInsRspQueryLockVolumeField pRspQueryLockVolume, TALBERIAInsRspInfoField pRspInfo, Int32 nRequestID, bool bIsLast)
        {
            var callbackInfo = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (callbackInfo != null)
            {
                RspQryLockVolumeField rsp = new RspQryLockVolumeField();
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                rsp.RequestID = (int)callbackInfo.param;
                if (pRspQueryLockVolume != null)
                {
                    rsp.AccountID = pRspQueryLockVolume.AccountID;
                    // AvailablePositionVolume is copied without a cast, so its type must fit the
                    // response field as it is.
                    rsp.AvailablePositionVolume = pRspQueryLockVolume.AvailablePositionVolume;
                    rsp.ExchangeID = pRspQueryLockVolume.ExchangeID.ExchangeIdToLocal();
                    rsp.LockType = (char)pRspQueryLockVolume.LockType;
                    rsp.UnderlyingInstrID = pRspQueryLockVolume.UnderlyingInstrID;
                }

                ((Action<RspQryLockVolumeField, bool>)callbackInfo.callback)?.Invoke(rsp, bIsLast);
            }
        }

        /// <summary>
        /// Maps the exercisable volume query into RspQueryExerciseVolumeField; payload fields are
        /// copied before the error fields, with no effect on the result.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void OnRspQueryExerciseVolume(TALBERIAInsRspQueryExerciseVolumeField pRspQueryExerciseVolume, TALBERIAInsRspInfoField pRspInfo, Int32 nRequestID, bool bIsLast)
        {
            var callbackInfo = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (callbackInfo != null)
            {
                RspQueryExerciseVolumeField rsp = new RspQueryExerciseVolumeField();
                if (pRspQueryExerciseVolume != null)
                {
                    rsp.AccountID = pRspQueryExerciseVolume.AccountID;
                    // MaxOrderVolumeUnit is copied as it stands, without the int cast the max
                    // order volume handler applies.
                    rsp.MaxOrderVolumeUnit = pRspQueryExerciseVolume.MaxOrderVolumeUnit;
                    rsp.ExchangeID = pRspQueryExerciseVolume.ExchangeID.ExchangeIdToLocal();
                    rsp.InstrumentID = pRspQueryExerciseVolume.InstrumentID;
                }
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                rsp.RequestID = (int)callbackInfo.param;

                ((Action<RspQueryExerciseVolumeField, bool>)callbackInfo.callback)?.Invoke(rsp, bIsLast);
            }
        }

        /// <summary>
        /// Maps one position record to RspQryHold and forwards bIsLast, so a position query can
        /// arrive as several calls, one per record.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void OnRspQryPosition(TALBERIAInsRspQryPositionField pRspQryPosition, TALBERIAInsRspInfoField pRspInfo, Int32 nRequestID, bool bIsLast)
        {
            var callbackInfo = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (callbackInfo != null)
            {
                RspQryHold rsp = new RspQryHold();
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                if (pRspQryPosition != null)
                {
                    rsp.FundAccount = pRspQryPosition.AccountID;
                    rsp.ExchangeType = pRspQryPosition.ExchangeID.ExchangeIdToLocal();
                    rsp.EntrustCode = pRspQryPosition.InstrumentID;
                    rsp.EntrustBs = (char)pRspQryPosition.Direction;
                    // Yesterday's position becomes BeginAmount, the total position HoldAmount,
                    // available volume EnableAmount, today's available RealEnableAmount and
                    // today's position CurrentAmount, each cast to int.
                    rsp.BeginAmount = (int)pRspQryPosition.YdPositionVolume;
                    rsp.ExchangeType = pRspQryPosition.ExchangeID.ExchangeIdToLocal();
                    rsp.HoldAmount = (int)pRspQryPosition.PositionVolume;
                    rsp.EnableAmount = (int)pRspQryPosition.AvailablePositionVolume;
                    rsp.RealEnableAmount = (int)pRspQryPosition.TodayAvailablePositionVolume;
                    rsp.CurrentAmount = (int)pRspQryPosition.TodayPositionVolume;
                    // EntrustKp always gets the constant '-' rather than a value from the payload.
                    rsp.EntrustKp = '-';
                    rsp.OpenCost = pRspQryPosition.OpenCost;
                    rsp.CostBalace = pRspQryPosition.PositionCost;
                    rsp.HoldIncomeFloat = pRspQryPosition.PositionProfit;
                    rsp.HoldIncome = pRspQryPosition.PositionProfitByDate;
                    rsp.MarketValue = pRspQryPosition.OptionsMarketValue;
                    rsp.HoldMargin = pRspQryPosition.PositionMargin;
                    rsp.Hedge = (char)pRspQryPosition.HedgeType;
                    // Direction feeds both EntrustBs and HoldType, so the two fields always match
                    // in this response.
                    rsp.HoldType = (char)pRspQryPosition.Direction;
                    // CurrencyID is cast to char and turned into a one-character string, so an
                    // underlying value of 48 becomes "0".
                    rsp.MoneyType = ((char)pRspQryPosition.CurrencyID).ToString();
                    rsp.TASPositionVolumn = pRspQryPosition.TASPositionVolume;
                    rsp.TASPositionPrice = pRspQryPosition.TASPositionCost;
                    // CanCombAmount subtracts the already combined volume from the int-cast
                    // available volume; with 10 available and 3 combined it is 7.
                    rsp.CanCombAmount = rsp.EnableAmount - pRspQryPosition.CombVolume;
                }

                ((Action<RspQryHold, bool>)callbackInfo.callback)?.Invoke(rsp, bIsLast);
            }
        }

        /// <summary>
        /// Maps one position detail record to RspFutuQryHoldDetail and forwards bIsLast.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void OnRspQryPositionDetail(TALBERIAInsRspQryPositionDetailField pRspQryPositionDetail, TALBERIAInsRspInfoField pRspInfo, Int32 nRequestID, bool bIsLast)
        {
            var callbackInfo = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            if (callbackInfo != null)
            {
                RspFutuQryHoldDetail rsp = new RspFutuQryHoldDetail();
                rsp.ErrorNo = pRspInfo?.ErrorID ?? 0;
                rsp.ErrorInfo = pRspInfo?.ErrorMsg;
                rsp.RequestID = (int)callbackInfo.param;
                if (pRspQryPositionDetail != null)
                {
                    rsp.FundAccount = pRspQryPositionDetail.AccountID;
                    // SerialID becomes SerialNo and TradeID becomes BusinessId, identifying the
                    // trade that opened this detail line.
                    rsp.SerialNo = pRspQryPositionDetail.SerialID;
                    rsp.BusinessId = pRspQryPositionDetail.TradeID;
                    rsp.OpenDate = pRspQryPositionDetail.OpenDate;
                    rsp.ExchangeType = pRspQryPositionDetail.ExchangeID.ExchangeIdToLocal();
                    rsp.FutuCode = pRspQryPositionDetail.InstrumentID;
                    rsp.EntrustBs = (char)pRspQryPositionDetail.Direction;
                    rsp.HedgeType = (char)pRspQryPositionDetail.HedgeType;
                    rsp.BeginAmount = (int)pRspQryPositionDetail.YdPositionVolume;
                    rsp.CurrentAmount = (int)pRspQryPositionDetail.CurrentPositionVolume;
                    rsp.BusinessAmount = (int)pRspQryPositionDetail.TradeVolume;
                    // PositionPrice is the open price and SettlementPrice the square price, both
                    // copied as they stand.
                    rsp.FutuOpenPrice = pRspQryPositionDetail.PositionPrice;
                    rsp.SquarePrice = pRspQryPositionDetail.SettlementPrice;
                    rsp.DropIncome = pRspQryPositionDetail.CloseProfitByDate;
                    rsp.DropAmount = (int)pRspQryPositionDetail.TodayCloseVolume;
                    // Trim strips leading and trailing whitespace from the arbitrage position id
                    // before it reaches the consumer; a null id would throw NullReferenceException
                    // here.
                    rsp.ArbitholdId = pRspQryPositionDetail.ArbitPositionID.Trim();
                    // LegID is cast to int for the leg number of the position.
                    rsp.FutulegNo = (int)pRspQryPositionDetail.LegID;
                }

                ((Action<RspFutuQryHoldDetail, bool>)callbackInfo.callback)?.Invoke(rsp, bIsLast);
            }
        }
    }
}
