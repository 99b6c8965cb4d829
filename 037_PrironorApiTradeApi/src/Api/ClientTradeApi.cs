/*
 * Declares an abstract trading-client base class in which every member is a virtual placeholder
 * for a subclass to override. Each request method takes a request object and a callback and
 * returns an int at once. In this class no callback is ever invoked, and most methods return the
 * same fixed negative value. Init, Release, GetConnectStatus and the four extra Subscribe methods
 * return 0 instead. Connection state reaches callers through three virtual ConnectStatus events,
 * which this class declares but never raises. Two counters and a User property are plain settable
 * state that nothing here reads, so any real behaviour comes from a concrete subclass.
 */
using System;
using Prironor.DataModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using System.Runtime.CompilerServices;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Api.TradeApi.Api
{
    /// <summary>
    /// Abstract, so it cannot be instantiated directly, and a caller holding a ClientTradeApi
    /// reference runs the subclass's overrides. Any method a subclass leaves unoverridden keeps the
    /// placeholder body shown here. The caller then sees the fixed return value, and its callback
    /// is never invoked.
    /// </summary>
    public abstract class ClientTradeApi
    {

        /// <summary>
        /// Protected, so only derived classes can call it. It sets no state, so CombiCodeCount and
        /// CodeCount start at 0 and User starts null until assigned. NoInlining stops the JIT from
        /// inlining this member at call sites, and the same attribute appears on every method in
        /// the class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ClientTradeApi()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ApiStatus GetConnectStatus()
        {
            // The literal 0 converts implicitly to the ApiStatus enum. The base result is
            // therefore whichever ApiStatus member has the value 0, or an unnamed 0 value if no
            // member does.
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int Init()
        {
            // Returns 0 without doing any work, which sets it apart from the negative value the
            // request methods return. Calling it any number of times has no effect in this class.
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int Release()
        {
            // Does nothing and returns the same 0 as Init, so calling it before Init or more than
            // once has no effect here.
            return 0;
        }

        /// <summary>
        /// A virtual field-like event: handlers are kept in a delegate on this object, and nothing
        /// in this class invokes it. Handlers run only if a subclass raises the event. A subclass
        /// that overrides the event with its own accessors stores handlers there instead of in the
        /// base field.
        /// </summary>
        public virtual event Action<ConnectStatus> OnConnected;

        /// <summary>
        /// Arranged like OnConnected: virtual, never raised here, and passing a ConnectStatus to
        /// each handler when a subclass raises it.
        /// </summary>
        public virtual event Action<ConnectStatus> OnDisconnected;

        /// <summary>
        /// Also never raised in this class; a handler attached here receives a ConnectStatus only
        /// when a subclass raises the event.
        /// </summary>
        public virtual event Action<ConnectStatus> OnHeartCalled;

        /// <summary>
        /// Auto-property with a public setter. This class neither reads nor maintains it, so its
        /// value is whatever the last writer stored, starting at 0.
        /// </summary>
        public int CombiCodeCount { get; set; }

        /// <summary>
        /// Like CombiCodeCount, an unchecked auto-property that starts at 0 and is neither read nor
        /// updated by this class.
        /// </summary>
        public int CodeCount { get; set; }

        /// <summary>
        /// Sets the pattern for the request methods that follow: the request and callback are
        /// accepted but ignored, so passing null for either does not throw here. The callback is
        /// never invoked, and the int comes back synchronously. An override decides when and how
        /// often the callback runs, and what the bool argument carries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqAuthenticate(ReqAuthenticateField req, Action<RspAuthenticateField, bool> callback)
        {
            // The same literal appears in every non-overridden request body below. A caller
            // comparing return values against it must expect it from any request a subclass has
            // not replaced.
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqLogin(ReqLoginField req, Action<RspLogin, bool> callback)
        {
            // Returns straight away and never calls back. Code that waits for the login callback
            // before continuing would therefore wait forever unless a subclass overrides this
            // method.
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ClientPwdMod(ReqClientPwdMod req, Action<RspClientPwdMod, bool> callback)
        {
            // Neither argument is inspected, so the result is the same fixed value whatever the
            // request holds.
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqCheckAmount(ReqCheckAmountField req, Action<RspCheckAmount, bool> callback)
        {
            // Like every request method here, it has no side effects, so calling it repeatedly is
            // harmless and changes nothing.
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqCheckCode(ReqCheckCodeField req, Action<RspCheckCode, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int QryFund(ReqQryField req, Action<RspFutuQryFund, bool> callback)
        {
            // First of three QryFund overloads that differ only in the callback's response type.
            // The compiler picks an overload from the callback's type, so a lambda with untyped
            // parameters can be ambiguous. A lambda with typed parameters, or a method group,
            // selects the intended overload.
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int QryMainAccountFund(ReqQryField req, Action<RspFutuQryFund, bool> callback)
        {
            // Has the same request and callback types as the first QryFund overload but is a
            // separate virtual method, so overriding one leaves the other returning the fixed
            // value.
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int QryFund(ReqQryField req, Action<RspSecuQryFund, bool> callback)
        {
            // Second QryFund overload. An override must use the RspSecuQryFund callback type
            // exactly to replace this body rather than one of the other two.
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int QryFund(ReqQryField req, Action<SpeedRspQryTradingAccountField, bool> callback)
        {
            // Third QryFund overload. A subclass that overrides only some of the three leaves the
            // rest returning the fixed value.
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int QryHold(ReqQryField req, Action<RspQryHold, bool> callback)
        {
            // Ignores the request, so a holdings query through the base class never delivers an
            // RspQryHold.
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int QryStrategyInfo(ReqStrategyInfo req, Action<RspStrategy, bool> callback)
        {
            // Shares its request and callback types with QryAvailableStrategyInfo. The two are
            // distinct virtual slots and must be overridden separately.
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int QryAvailableStrategyInfo(ReqStrategyInfo req, Action<RspStrategy, bool> callback)
        {
            // Same signature as QryStrategyInfo. Overriding that method does not change this one,
            // which still returns the fixed value.
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int QryStrategyHold(ReqQryField req, Action<RspStrategyHold, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int QryOrder(ReqQryField req, Action<RspQryOrder, bool> callback)
        {
            // Returns without touching the callback, so callers get no RspQryOrder and no
            // completion notice from this class.
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int QryBusiness(ReqQryField req, Action<RspQryBusiness, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int QryCodeInfo(ReqCodeInfoField req, Action<RspQryHQSnapshot, bool> callback)
        {
            // Uses the same RspQryHQSnapshot callback type as QryCodeQuote, QryFutuCombineCode and
            // QryCombineCodeQuote, so one handler method fits all four.
            return -841701;
        }

        /// <summary>
        /// Entrustfield is the struct for REQ,it include the order's information
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqEntrust(ReqEntrustField req, Action<RspEntrust, bool> callback)
        {
            // ReqOrderInsert and EntrustChange have exactly this signature. Each is a separate
            // virtual method, so overriding one leaves the other two returning the fixed value.
            return -841701;
        }

        /// <summary>
        /// Entrustfield is the struct for REQ,it include the order's information
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqOrderInsert(ReqEntrustField req, Action<RspEntrust, bool> callback)
        {
            // Matches ReqEntrust in this class: the order request is never read and no RspEntrust
            // is ever delivered.
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqWithdraw(ReqWithdrawField req, Action<RspWithdraw, bool> callback)
        {
            // The withdraw request is ignored, so nothing in this class acts on or reports back
            // about the order it refers to.
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int QryHisOrder(ReqHisOrderField req, Action<RspHisOrder, bool> callback)
        {
            // The historical order, trade and transfer queries below each take their own request
            // type but share this body: fixed value, no callback.
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int QryHisTrade(ReqHisTradeField req, Action<RspHisTrade, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int QryHisTransfer(ReqHisTransferQry req, Action<RspHisTransfer, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int QryCodeQuote(ReqQryField req, Action<RspQryHQSnapshot, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqBankTransfer(ReqBankTransfer req, Action<RspBankTransfer, bool> callback)
        {
            // Returns the fixed value without reading the transfer request, so no RspBankTransfer
            // ever reaches the callback from this class.
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqSysLogin(ReqSysLogin req, Action<RspSysLogin, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqExchangeQry(ReqExchangeQry req, Action<RspFutuExchangeQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqBillInfoQry(ReqBillInfoQry req, Action<RspBillInfoQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqBillInfoConfirm(ReqBillInfoConfirm req, Action<RspBillInfoConfirm, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int QryClientNotice(ReqClientNotice req, Action<RspClientNotice, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqQryQuote(ReqQryQuoteField req, Action<RspQryQuoteField, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int Subscribe(Action<PushOrderRtn> orderRtn, Action<PushTradeRtn> tradeRtn, Action<RspExchangeStatus> exchStatusRtn, Action<RspClientNotice> noticeRtn)
        {
            // Its four handlers each take a single argument with no bool, unlike the request
            // callbacks. In this class it still returns the fixed negative value and stores none
            // of them, so passing null for any handler has no effect here.
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int QryFutuCombineCode(ReqCombineCodeQry req, Action<RspQryHQSnapshot, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int QryCombineCodeQuote(ReqQryField req, Action<RspQryHQSnapshot, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqFunddDrawer(ReqFundDrawer req, Action<RspFundDrawer, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqOptFundQry(ReqOptFundQry req, Action<RspOptFundQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqExecOrderInsert(ReqExecOrderInsert req, Action<RspExerciseOrderInsertField, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqExecOrderAction(ReqExerciseOrderActionField req, Action<RspExerciseOrderActionField, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqQryExercise(ReqExpireSerialQry req, Action<RspExpireSerialQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqForQuoteInsert(ReqForQuoteInsert req, Action<RspFutuForQuoteInsert, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqQuoteInsert(ReqQuoteInsert req, Action<RspQuoteInsert, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqQuoteAction(ReqQuoteAction req, Action<RspQuoteAction, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqQuoteQry(ReqQuoteQry req, Action<RspFutuQuoteQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int BatchEntrust(ReqBatchEntrust req, Action<RspBatchEntrust, bool> callback)
        {
            // The batch request is ignored as a whole, so no RspBatchEntrust is ever passed to the
            // callback.
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int QryHoldDetail(ReqQryHoldDetail req, Action<RspFutuQryHoldDetail, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int QryFutuMarginInfo(ReqQryMarginInfo req, Action<RspFutuQryMarginInfo, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int QryFutuAccountFares(ReqAccountFares req, Action<RspFutuAccountFares, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ClientEntrustwayQry(ReqClientEntrustwayQry req, Action<RspFutuClientEntrustwayQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqBanktransferQry(ReqBanktransferQry req, Action<RspBanktransferQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqAmtQry(ReqamtQry req, Action<RspamtQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqClientBankAccountQry(ReqClientBankacctQry req, Action<RspClientBankacctQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqJourQry(ReqjourQry req, Action<RspjourQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqClientInfoQry(ReqClientInfoQry req, Action<RspFutuClientAllQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqExchangeRateQry(ReqExchangeRateQry req, Action<RspFutuExchangeRateQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqLoginLogInsert(ReqLoginLogInsert req, Action<RspFutuLoginLogInsert, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqHisRealjourQry(ReqHisRealjourQry req, Action<RspFutuHisRealjourQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqExchangeTimeQry(ReqExchangeTimeQry req, Action<RspFutuExchangeTimeQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqCFMMCTradingAccountKeyQry(ReqCFMMCTradingAccountKeyQry req, Action<RspCFMMCTradingAccountKeyQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqCheckPassword(ReqCheckPassword req, Action<RspCheckPassword, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqTradingCodeQry(ReqTradingCodeQry req, Action<RspFutuTradingCodeQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqBankInfoQry(ReqBankinfoQry req, Action<RspBankinfoQry, bool> cb)
        {
            // Its callback parameter is named cb rather than callback, so a caller using named
            // arguments through a base-typed reference must write cb.
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqCheckCombineCode(ReqCheckCombineCode req, Action<RspCheckCombineCode, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqCombMaxOrderVolumeGet(ReqCombMaxOrderVolumeGet req, Action<RspFutuCombMaxOrderVolumeGet, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqSysInfoQry(ReqSysinfoQry req, Action<RspFutuSysinfoQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqInvestorpositioninitQry(ReqBeginningHoldQry req, Action<RspFutuInvestorpositioninitQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqCombActionInstrument(ReqCombActionInstrumentField req, Action<RspQryCombActionInstrumentField, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqHisTradingAccountQry(ReqHisTradingAccountQry req, Action<RspFutuHisTradingAccountQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqHighSidePrefercodeQry(ReqHighSidePreferFutucodeQry req, Action<RspHighSidePreferFutucodeQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqSysConfigQry(ReqSysConfigQry req, Action<RspFutuSysConfigQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqExchangeStatusQry(ReqExchangeStatusQry req, Action<RspFutuExchangeStatusQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqFensMinloadsQry(ReqFensMinloadsQry req, Action<RspFutuFensMinloadsQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqHisjourQry(ReqHisjourQry req, Action<RspFutuHisjourQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqSwapAction(ReqSwapAction req, Action<RspSwapAction, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqSwapQry(ReqSwapQry req, Action<RspSwapQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqSwapCancel(RspSwapCancel req, Action<RspSwapCancel, bool> callback)
        {
            // Like the other swap methods, it ignores its arguments and returns the fixed value
            // without invoking the callback.
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqCombActionInsert(ReqCombActionInsertField req, Action<RspCombActionInsertField, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqQryCombAction(ReqQryCombActionField req, Action<RspQryCombActionField, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqQryCombVolume(ReqQryCombVolumeField req, Action<RspQryCombVolumeField, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqLockInsert(ReqLockInsertField req, Action<RspLockInsertField, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqQryLockVolume(ReqQryLockVolumeField req, Action<RspQryLockVolumeField, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqQryLock(ReqQryLockField req, Action<RspQryLockField, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqQryCoveredShort(ReqQryCoveredShortField req, Action<RspQryCoveredShortField, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqQryExerciseAssign(ReqQryExerciseAssignField req, Action<RspQryExerciseAssignField, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqQueryExerciseVolume(ReqQueryExerciseVolumeField req, Action<RspQueryExerciseVolumeField, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqQryPositionCombineDetail(ReqQryPositionCombineDetailField req, Action<RspQryPositionCombineDetailField, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqMultiCenterFundTrans(ReqMultiCenterFundTransField req, Action<RspMultiCenterFundTransField, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqFundTrans(ReqFundTransField req, Action<RspFundTransField, bool> callback)
        {
            // Fund transfers here get the same treatment as queries: nothing is read or sent, and
            // the fixed value comes back.
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqQryFundTrans(ReqQryFundTransField req, Action<RspQryFundTransField, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqQryOptUnderly(ReqQryOptUnderlyField req, Action<RspQryOptUnderlyField, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqOptOffsetSet(ReqOptOffsetSet req, Action<RspOptOffsetSet, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqOptOffsetAction(ReqOptOffsetAction req, Action<RspOptOffsetAction, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqOptOffsetResultQry(ReqOptOffsetResultQry req, Action<RspOptOffsetResultQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqOptOffsetSerialQry(ReqOptOffsetSerialQry req, Action<RspOptOffsetSerialQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqQrySecuDepthMarket(ReqQrySecuDepthMarketField req, Action<RspQrySecuDepthMarketField, bool> callback)
        {
            // Last of the methods in this block that return the fixed negative value; the
            // subscription methods below return 0 instead.
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int SubscribeEx(Action<RspCombActionField> RtnCombActionField, Action<RspExpireSerialQry> RtnExerciseField, Action<RspQryLockField> RtnLockField, Action<PushQuoteField> QryQuoteRtn = null)
        {
            // Returns 0 rather than the negative value, even though it ignores every handler.
            // QryQuoteRtn is optional and defaults to null, so callers may pass only three
            // handlers. The default is taken from the declaration the caller compiles against, so
            // a call through a base-typed reference uses null even if an override declares a
            // different default.
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int SubscribeRisk(Action<PushRiskRtn> riskRtn)
        {
            // Returns 0 and keeps no reference to riskRtn, so no PushRiskRtn ever reaches the
            // handler from this class.
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int SubscribeFundTransfer(Action<PushFundTransfer> fundTransferRtn)
        {
            // Same as SubscribeRisk: returns 0, stores nothing and never calls fundTransferRtn.
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int SubscribeOpt(Action<RspOptOffsetSerialQry> OPtOffsetRtnField)
        {
            // Returns 0 without storing OPtOffsetRtnField. As with the other extra Subscribe
            // methods, a 0 result alone does not show that any handler was registered.
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int QryTradeUnit(ReqTradeUnit req, Action<RspTradeUnit, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int QryEnableAccount(ReqQryEnableAccount req, Action<RspQryEnableAccount, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqQryOperatorLimit(ReqOperatorLimitQry req, Action<RspOperatorLimitQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqOrderOperatorNoQry(ReqOrderOperatorQry req, Action<RspOrderOperatorQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqAccInfoRelation(ReqAccInfoRelation req, Action<RspAccInfoRelation, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqQryDictaterInfo(ReqDictaterInfo req, Action<RspDictaterInfo> callback)
        {
            // The only request method whose callback takes a single argument with no bool, so a
            // two-parameter handler written for the other requests does not fit here.
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqQryRiskWarnningInfo(ReqRiskWarnningInfo req, Action<RspRiskWarnningInfo, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqHisFundStockAllQry(ReqHisFundStockAllQry req, Action<RspHisFundStockAllQry, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqHisDeliverQry(ReqHisDeliver req, Action<RspHisDeliver, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqHisEntrustQry(ReqHisEntrust req, Action<RspHisEntrust, bool> callback)
        {
            return -841701;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReqHisRealtimeQry(ReqHisRealtime req, Action<RspHisRealtime, bool> callback)
        {
            // The historical query methods in this group all ignore their arguments and return the
            // fixed value.
            return -841701;
        }

        /// <summary>
        /// Entrustfield is the struct for REQ,it include the order's information
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int EntrustChange(ReqEntrustField req, Action<RspEntrust, bool> callback)
        {
            // Shares ReqEntrust's signature and, in this class, its behaviour: the request is
            // unread and no RspEntrust is delivered.
            return -841701;
        }

        #region 属性

        /// <summary>
        /// Settable reference that starts null. This class neither reads nor validates it, so
        /// assigning it has no effect on any member shown here.
        /// </summary>
        public UserBase User { get; set; }

        #endregion
    }
}
