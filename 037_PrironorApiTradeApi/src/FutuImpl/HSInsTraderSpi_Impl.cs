/*
 * Receives callbacks from the CCLRHSInsTraderSpi base type and passes them on to subscribers in
 * the application. Connect and disconnect notices go straight to the frontConnectedHandlers and
 * frontDisconnectedHandlers delegates. An authentication response is printed, turned into an
 * RspAuthenticateField and handed to the callback that delegateContainer holds for that request
 * id. Each public event keeps its subscribers in its own private delegate field, which only that
 * event's add and remove accessors assign, using a lock-free compare-and-swap loop so handlers can
 * be added or removed from any thread while callbacks read the field. The constructor stores the
 * container and reads the connection parameters that the callbacks and fields depend on.
 */
using System;
using System.Collections.Generic;
using Prironor.Api.TradeApi.Extend;
using Prironor.DataModel.Common;
using System.Runtime.CompilerServices;
using Prironor.DataModel.Request;
using CLRHSInsTraderApi;
using Prironor.DataModel.Rsponse;
using Prironor.Log;

namespace Prironor.Api.TradeApi.FutuImpl
{
    public partial class HSInsTraderSpi_Impl : CCLRHSInsTraderSpi
    {
        /// <summary>
        /// Maps request ids, as strings, to pending callback handlers; OnRspAuthenticate reads it
        /// with ?., so a null container means responses are only printed.
        /// </summary>
        DelegateContainer delegateContainer;
        UserBase loginUser;
        /// <summary>
        /// Read once in the constructor for its "option" parameter.
        /// </summary>
        ServerConfig config;

        /// <summary>
        /// Holds the "option" parameter from config; it is non-null after construction because a
        /// missing value becomes an empty string.
        /// </summary>
        private string connectionParams = "";

        /// <summary>
        /// Backing delegates for the public events below. Each is null until its first subscriber
        /// and again after the last one is removed. Raise sites use ?.Invoke, so a null field means
        /// nothing is called.
        /// </summary>
        private Action frontConnectedHandlers;
        private Action<int> frontDisconnectedHandlers;
        private Action<RspCombActionField> combActionCallback;
        private Action<RspExpireSerialQry> exerciseRtnHandlers;
        private Action<RspQryLockField> lockCallback;
        private Action<PushOrderRtn> orderCallback;
        private Action<PushTradeRtn> tradeCallback;
        private Action<RspExchangeStatus> exchStatusRtnHandlers;
        private Action<PushErrOrderActionRtn> errOrderActionRtnHandlers;
        private Action<RspOptOffsetSerialQry> optOffsetRtnHandlers;
        private Action<PushQuoteField> qryQuoteRtnHandlers;
        private Action<PushRiskRtn> riskCallback;
        private Action<PushFundTransfer> fundTransferRtnHandlers;
        private Action<RspClientNotice> clientNoticeCallback;

        static Dictionary<string, string> productCodeMap;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HSInsTraderSpi_Impl(DelegateContainer Ct, UserBase user, ServerConfig config)
        {
            connectionParams = "";    
            this.delegateContainer = Ct;
            this.loginUser = user;
            this.config = config;
            
            // GetParams may yield null, and ?? "" replaces that with an empty string so the field
            // stays non-null.
            connectionParams = this.config.GetParams("option") ?? "";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnFrontConnected()
        {
            frontConnectedHandlers?.Invoke();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnFrontDisconnected(int nReason)
        {
            frontDisconnectedHandlers?.Invoke(nReason);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspAuthenticate(TALBERIAInsRspAuthenticateField pRspAuthenticate, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            // pRspInfo may be null, and then the error fields keep their defaults.
            Console.WriteLine("ErrorID:" + pRspInfo?.ErrorID + ";ErrorMsg:" + pRspInfo?.ErrorMsg);

            // pRspAuthenticate is checked separately from pRspInfo, so either can be null without
            // stopping the other's output.
            if(pRspAuthenticate != null)
            {
                Console.WriteLine("OperatorID:" + pRspAuthenticate.OperatorID);
                Console.WriteLine("AppID:" + pRspAuthenticate.AppID);
                Console.WriteLine("AppIDType:" + pRspAuthenticate.AppIDType);
            }

            // The request id becomes its decimal string key, so 42 looks up "42", and bIsLast is
            // passed with it. A null container or no matching handler gives null and skips the
            // callback.
            var aHandler = delegateContainer?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
            // The stored callback is cast with as, so a callback of any other delegate type yields
            // null and nothing runs. BeginInvoke starts the handler asynchronously, and this
            // method returns without waiting for it.
            if(aHandler != null)
            {
                var aField = new RspAuthenticateField();
                // With no info record the error number is 0 and the message null.
                aField.ErrorNo = pRspInfo?.ErrorID ?? 0;
                aField.ErrorInfo = pRspInfo?.ErrorMsg;
                // RequestID comes from the handler's stored param, not nRequestID. param must hold
                // a boxed int: unboxing throws InvalidCastException for another type and
                // NullReferenceException for null.
                aField.RequestID = (int)aHandler.param;
                // Without a response body, AccountID, AppID and AppType keep their defaults while
                // the error fields are still filled.
                if(pRspAuthenticate != null)
                {
                    aField.AccountID = pRspAuthenticate.OperatorID;
                    aField.AppID = pRspAuthenticate.AppID;
                    aField.AppType = (char)pRspAuthenticate.AppIDType;                    
                }

                (aHandler.callback as Action<RspAuthenticateField, bool>)?.BeginInvoke(aField, bIsLast, null, null);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRspSubmitUserSystemInfo(TALBERIAInsRspSubmitUserSystemInfoField pRspSubmitUserSystemInfo, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {            
        }

        /// <summary>
        /// Stores subscribers in frontConnectedHandlers, which OnFrontConnected raises. The
        /// accessors replace the field with a fresh delegate through a compare-and-swap loop
        /// instead of a lock.
        /// </summary>
        public event Action OnTradeFrontConnected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // v1 holds the value last seen in the field, and v2 the value this attempt builds
                // on.
                Action v1 = frontConnectedHandlers, v2;
                do
                {
                    v2 = v1;
                    // Delegate.Combine returns a new delegate and leaves v2 untouched.
                    // Combine(null, h) gives h; Combine(h1, h2) gives a list that calls h1 then
                    // h2; a null value returns v2 itself. Adding the same handler twice lists it
                    // twice, so it runs twice.
                    Action v3 = (Action)Delegate.Combine(v2, value);
                    // CompareExchange stores v3 only if the field still holds v2, and returns what
                    // it held. Example: this thread reads H1 and builds H1+H3, but another thread
                    // stores H1+H2 first; the exchange fails, returns H1+H2, and the retry stores
                    // H1+H2+H3, so neither addition is lost.
                    v1 = System.Threading.Interlocked.CompareExchange<Action>(ref frontConnectedHandlers, v3, v2);
                }
                while ((object)v1 != v2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                Action v1 = frontConnectedHandlers, v2;
                do
                {
                    v2 = v1;
                    // Delegate.Remove drops the last occurrence of value. Removing the only
                    // handler gives null; removing one that is absent returns v2 itself, so the
                    // exchange succeeds and the loop ends.
                    Action v3 = (Action)Delegate.Remove(v2, value);
                    v1 = System.Threading.Interlocked.CompareExchange<Action>(ref frontConnectedHandlers, v3, v2);
                }
                while ((object)v1 != v2);
            }
        }

        /// <summary>
        /// Same compare-and-swap pattern over frontDisconnectedHandlers, which OnFrontDisconnected
        /// raises with the reason code.
        /// </summary>
        public event Action<int> OnTradeFrontDisconnected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                Action<int> v1 = frontDisconnectedHandlers, v2;
                do
                {
                    v2 = v1;
                    Action<int> v3 = (Action<int>)Delegate.Combine(v2, value);
                    v1 = System.Threading.Interlocked.CompareExchange<Action<int>>(ref frontDisconnectedHandlers, v3, v2);
                }
                while ((object)v1 != v2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                Action<int> v1 = frontDisconnectedHandlers, v2;
                do
                {
                    v2 = v1;
                    Action<int> v3 = (Action<int>)Delegate.Remove(v2, value);
                    v1 = System.Threading.Interlocked.CompareExchange<Action<int>>(ref frontDisconnectedHandlers, v3, v2);
                }
                while ((object)v1 != v2);
            }
        }

        /// <summary>
        /// Subscribers of RspCombActionField notices are kept in combActionCallback, under the same
        /// retry loop as the events above.
        /// </summary>
        public event Action<RspCombActionField> CombRtn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                Action<RspCombActionField> v1 = combActionCallback, v2;
                do
                {
                    v2 = v1;
                    Action<RspCombActionField> v3 = (Action<RspCombActionField>)Delegate.Combine(v2, value);
                    v1 = System.Threading.Interlocked.CompareExchange<Action<RspCombActionField>>(ref combActionCallback, v3, v2);
                }
                while ((object)v1 != v2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                Action<RspCombActionField> v1 = combActionCallback, v2;
                do
                {
                    v2 = v1;
                    Action<RspCombActionField> v3 = (Action<RspCombActionField>)Delegate.Remove(v2, value);
                    v1 = System.Threading.Interlocked.CompareExchange<Action<RspCombActionField>>(ref combActionCallback, v3, v2);
                }
                while ((object)v1 != v2);
            }
        }

        /// <summary>
        /// Subscribers are kept in exerciseRtnHandlers; the payload type is RspExpireSerialQry.
        /// </summary>
        public event Action<RspExpireSerialQry> ExerciseRtn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                Action<RspExpireSerialQry> v1 = exerciseRtnHandlers, v2;
                do
                {
                    v2 = v1;
                    Action<RspExpireSerialQry> v3 = (Action<RspExpireSerialQry>)Delegate.Combine(v2, value);
                    v1 = System.Threading.Interlocked.CompareExchange<Action<RspExpireSerialQry>>(ref exerciseRtnHandlers, v3, v2);
                }
                while ((object)v1 != v2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                Action<RspExpireSerialQry> v1 = exerciseRtnHandlers, v2;
                do
                {
                    v2 = v1;
                    Action<RspExpireSerialQry> v3 = (Action<RspExpireSerialQry>)Delegate.Remove(v2, value);
                    v1 = System.Threading.Interlocked.CompareExchange<Action<RspExpireSerialQry>>(ref exerciseRtnHandlers, v3, v2);
                }
                while ((object)v1 != v2);
            }
        }

        /// <summary>
        /// Subscribers are kept in lockCallback; the loop retries until no other thread changed the
        /// field between its read and the exchange.
        /// </summary>
        public event Action<RspQryLockField> LockRtn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                Action<RspQryLockField> v1 = lockCallback, v2;
                do
                {
                    v2 = v1;
                    Action<RspQryLockField> v3 = (Action<RspQryLockField>)Delegate.Combine(v2, value);
                    v1 = System.Threading.Interlocked.CompareExchange<Action<RspQryLockField>>(ref lockCallback, v3, v2);
                }
                while ((object)v1 != v2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                Action<RspQryLockField> v1 = lockCallback, v2;
                do
                {
                    v2 = v1;
                    Action<RspQryLockField> v3 = (Action<RspQryLockField>)Delegate.Remove(v2, value);
                    v1 = System.Threading.Interlocked.CompareExchange<Action<RspQryLockField>>(ref lockCallback, v3, v2);
                }
                while ((object)v1 != v2);
            }
        }

        /// <summary>
        /// Subscribers are kept in orderCallback. A handler added twice runs twice and needs two
        /// removals.
        /// </summary>
        public event Action<PushOrderRtn> OrderRtn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                Action<PushOrderRtn> v1 = orderCallback, v2;
                do
                {
                    v2 = v1;
                    Action<PushOrderRtn> v3 = (Action<PushOrderRtn>)Delegate.Combine(v2, value);
                    v1 = System.Threading.Interlocked.CompareExchange<Action<PushOrderRtn>>(ref orderCallback, v3, v2);
                }
                while ((object)v1 != v2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                Action<PushOrderRtn> v1 = orderCallback, v2;
                do
                {
                    v2 = v1;
                    Action<PushOrderRtn> v3 = (Action<PushOrderRtn>)Delegate.Remove(v2, value);
                    v1 = System.Threading.Interlocked.CompareExchange<Action<PushOrderRtn>>(ref orderCallback, v3, v2);
                }
                while ((object)v1 != v2);
            }
        }

        /// <summary>
        /// Subscribers are kept in tradeCallback, with the same combine, exchange and retry steps
        /// as OrderRtn.
        /// </summary>
        public event Action<PushTradeRtn> TradeRtn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                Action<PushTradeRtn> v1 = tradeCallback, v2;
                do
                {
                    v2 = v1;
                    Action<PushTradeRtn> v3 = (Action<PushTradeRtn>)Delegate.Combine(v2, value);
                    v1 = System.Threading.Interlocked.CompareExchange<Action<PushTradeRtn>>(ref tradeCallback, v3, v2);
                }
                while ((object)v1 != v2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                Action<PushTradeRtn> v1 = tradeCallback, v2;
                do
                {
                    v2 = v1;
                    Action<PushTradeRtn> v3 = (Action<PushTradeRtn>)Delegate.Remove(v2, value);
                    v1 = System.Threading.Interlocked.CompareExchange<Action<PushTradeRtn>>(ref tradeCallback, v3, v2);
                }
                while ((object)v1 != v2);
            }
        }

        /// <summary>
        /// Subscribers are kept in exchStatusRtnHandlers; removing a handler that was never added
        /// leaves the field unchanged.
        /// </summary>
        public event Action<RspExchangeStatus> ExchStatusRtn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                Action<RspExchangeStatus> v1 = exchStatusRtnHandlers, v2;
                do
                {
                    v2 = v1;
                    Action<RspExchangeStatus> v3 = (Action<RspExchangeStatus>)Delegate.Combine(v2, value);
                    v1 = System.Threading.Interlocked.CompareExchange<Action<RspExchangeStatus>>(ref exchStatusRtnHandlers, v3, v2);
                }
                while ((object)v1 != v2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                Action<RspExchangeStatus> v1 = exchStatusRtnHandlers, v2;
                do
                {
                    v2 = v1;
                    Action<RspExchangeStatus> v3 = (Action<RspExchangeStatus>)Delegate.Remove(v2, value);
                    v1 = System.Threading.Interlocked.CompareExchange<Action<RspExchangeStatus>>(ref exchStatusRtnHandlers, v3, v2);
                }
                while ((object)v1 != v2);
            }
        }

        /// <summary>
        /// Subscribers are kept in errOrderActionRtnHandlers, each receiving a
        /// PushErrOrderActionRtn.
        /// </summary>
        public event Action<PushErrOrderActionRtn> ErrOrderActionRtn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                Action<PushErrOrderActionRtn> v1 = errOrderActionRtnHandlers, v2;
                do
                {
                    v2 = v1;
                    Action<PushErrOrderActionRtn> v3 = (Action<PushErrOrderActionRtn>)Delegate.Combine(v2, value);
                    v1 = System.Threading.Interlocked.CompareExchange<Action<PushErrOrderActionRtn>>(ref errOrderActionRtnHandlers, v3, v2);
                }
                while ((object)v1 != v2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                Action<PushErrOrderActionRtn> v1 = errOrderActionRtnHandlers, v2;
                do
                {
                    v2 = v1;
                    Action<PushErrOrderActionRtn> v3 = (Action<PushErrOrderActionRtn>)Delegate.Remove(v2, value);
                    v1 = System.Threading.Interlocked.CompareExchange<Action<PushErrOrderActionRtn>>(ref errOrderActionRtnHandlers, v3, v2);
                }
                while ((object)v1 != v2);
            }
        }

        /// <summary>
        /// The event name is OPtOffsetRtn while its field is optOffsetRtnHandlers; a change to one
        /// name does not rename the other.
        /// </summary>
        public event Action<RspOptOffsetSerialQry> OPtOffsetRtn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                Action<RspOptOffsetSerialQry> v1 = optOffsetRtnHandlers, v2;
                do
                {
                    v2 = v1;
                    Action<RspOptOffsetSerialQry> v3 = (Action<RspOptOffsetSerialQry>)Delegate.Combine(v2, value);
                    v1 = System.Threading.Interlocked.CompareExchange<Action<RspOptOffsetSerialQry>>(ref optOffsetRtnHandlers, v3, v2);
                }
                while ((object)v1 != v2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                Action<RspOptOffsetSerialQry> v1 = optOffsetRtnHandlers, v2;
                do
                {
                    v2 = v1;
                    Action<RspOptOffsetSerialQry> v3 = (Action<RspOptOffsetSerialQry>)Delegate.Remove(v2, value);
                    v1 = System.Threading.Interlocked.CompareExchange<Action<RspOptOffsetSerialQry>>(ref optOffsetRtnHandlers, v3, v2);
                }
                while ((object)v1 != v2);
            }
        }

        /// <summary>
        /// Subscribers are kept in qryQuoteRtnHandlers and take a PushQuoteField.
        /// </summary>
        public event Action<PushQuoteField> QryQuoteRtn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                Action<PushQuoteField> v1 = qryQuoteRtnHandlers, v2;
                do
                {
                    v2 = v1;
                    Action<PushQuoteField> v3 = (Action<PushQuoteField>)Delegate.Combine(v2, value);
                    v1 = System.Threading.Interlocked.CompareExchange<Action<PushQuoteField>>(ref qryQuoteRtnHandlers, v3, v2);
                }
                while ((object)v1 != v2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                Action<PushQuoteField> v1 = qryQuoteRtnHandlers, v2;
                do
                {
                    v2 = v1;
                    Action<PushQuoteField> v3 = (Action<PushQuoteField>)Delegate.Remove(v2, value);
                    v1 = System.Threading.Interlocked.CompareExchange<Action<PushQuoteField>>(ref qryQuoteRtnHandlers, v3, v2);
                }
                while ((object)v1 != v2);
            }
        }

        /// <summary>
        /// Subscribers are kept in riskCallback; after the last removal the field returns to null.
        /// </summary>
        public event Action<PushRiskRtn> RiskRtn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                Action<PushRiskRtn> v1 = riskCallback, v2;
                do
                {
                    v2 = v1;
                    Action<PushRiskRtn> v3 = (Action<PushRiskRtn>)Delegate.Combine(v2, value);
                    v1 = System.Threading.Interlocked.CompareExchange<Action<PushRiskRtn>>(ref riskCallback, v3, v2);
                }
                while ((object)v1 != v2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                Action<PushRiskRtn> v1 = riskCallback, v2;
                do
                {
                    v2 = v1;
                    Action<PushRiskRtn> v3 = (Action<PushRiskRtn>)Delegate.Remove(v2, value);
                    v1 = System.Threading.Interlocked.CompareExchange<Action<PushRiskRtn>>(ref riskCallback, v3, v2);
                }
                while ((object)v1 != v2);
            }
        }

        /// <summary>
        /// Subscribers are kept in fundTransferRtnHandlers, each receiving a PushFundTransfer.
        /// </summary>
        public event Action<PushFundTransfer> FundTransferRtn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                Action<PushFundTransfer> v1 = fundTransferRtnHandlers, v2;
                do
                {
                    v2 = v1;
                    Action<PushFundTransfer> v3 = (Action<PushFundTransfer>)Delegate.Combine(v2, value);
                    v1 = System.Threading.Interlocked.CompareExchange<Action<PushFundTransfer>>(ref fundTransferRtnHandlers, v3, v2);
                }
                while ((object)v1 != v2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                Action<PushFundTransfer> v1 = fundTransferRtnHandlers, v2;
                do
                {
                    v2 = v1;
                    Action<PushFundTransfer> v3 = (Action<PushFundTransfer>)Delegate.Remove(v2, value);
                    v1 = System.Threading.Interlocked.CompareExchange<Action<PushFundTransfer>>(ref fundTransferRtnHandlers, v3, v2);
                }
                while ((object)v1 != v2);
            }
        }

        /// <summary>
        /// Subscribers are kept in clientNoticeCallback; the same reference check ends the loop
        /// only after this thread's exchange succeeds.
        /// </summary>
        public event Action<RspClientNotice> ClientNoticeRtn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                Action<RspClientNotice> v1 = clientNoticeCallback, v2;
                do
                {
                    v2 = v1;
                    Action<RspClientNotice> v3 = (Action<RspClientNotice>)Delegate.Combine(v2, value);
                    v1 = System.Threading.Interlocked.CompareExchange<Action<RspClientNotice>>(ref clientNoticeCallback, v3, v2);
                }
                while ((object)v1 != v2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                Action<RspClientNotice> v1 = clientNoticeCallback, v2;
                do
                {
                    v2 = v1;
                    Action<RspClientNotice> v3 = (Action<RspClientNotice>)Delegate.Remove(v2, value);
                    v1 = System.Threading.Interlocked.CompareExchange<Action<RspClientNotice>>(ref clientNoticeCallback, v3, v2);
                }
                while ((object)v1 != v2);
            }
        }
    }
}
