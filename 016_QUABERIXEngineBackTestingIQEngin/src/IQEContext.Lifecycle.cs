/*
 * Runs a backtest or trade context's lifecycle and relays queued engine messages to subscribers.
 * Starting a backtest creates a fresh result and runner, then arms a one-shot timer. Each tick
 * drains the shared message queue into one batch, raises MessageEvent only when the batch is
 * non-empty, and re-arms the timer. Stopping trade and disposing both detach the trade handler's
 * three response events, and disposing also releases the timer. PyDict copies an order's fields
 * onto a dynamic Python object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using Python.Runtime;

namespace QUABERIX.Engine.BackTesting.IQEngine
{
    public partial class IQEContext : IDisposable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private PyObject PyDict(Order kwargs, dynamic locals)
        {
            dynamic datetime = Py.Import("datetime");

            // Plain values become Python strings and floats, while status, type, hedge type and
            // property go through the object's own enums callable, paired with a type looked up on
            // the imported module.
            locals.entrustNo = new PyString(kwargs.EntrustNo);
            locals.amount = new PyFloat(kwargs.Amount);
            locals.message = new PyString(kwargs.Message);
            locals.filledAmount = new PyFloat(kwargs.FilledAmount);
            locals.status = locals.enums(datetime.IQOrderStatus, new PyString(kwargs.Status));
            locals.frozenPrice = new PyFloat(kwargs.FrozenPrice);
            locals.type = locals.enums(datetime.IQOrderType, new PyString(kwargs.Type));
            locals.transactionCost = new PyFloat(kwargs.TransactionCost);
            locals.avgPrice = new PyFloat(kwargs.AvgPrice);
            locals.hedgeType = locals.enums(datetime.IQOrderHedgeType, new PyString(kwargs.HedgeType));
            locals.orderProperty = locals.enums(datetime.IQOrderProperty, new PyString(kwargs.OrderProperty));

            // Returns the same object it was given, now carrying these attributes.
            return (PyObject)locals;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<IMessage> GetMessages()
        {
            List<IMessage> msgs = new List<IMessage>();

            IMessage obj = null;
            // Empties the queue as it stands at call time; items enqueued during the loop are also
            // taken while TryDequeue keeps succeeding.
            while (_IQEMsgQueue.TryDequeue(out obj))
            {
                msgs.Add(obj);
            }

            return msgs;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TimeCallback(object state)
        {
            List<IMessage> msgs = GetMessages();
            if (msgs != null && msgs.Count > 0)
            {
                OnMessageEvent(msgs);
            }

            // Re-arming only after handlers return keeps ticks from overlapping, so the next batch
            // starts one second after this one ends, not on a fixed rate.
            _Timer.Change(1000, Timeout.Infinite);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnMessageEvent(List<IMessage> messages)
        {
            MessageEvent?.Invoke(this, messages);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartBacktest(StrategyInfo strategyInfo)
        {
            _RunningTime = DateTime.Now;

            // Each run replaces the previous result, so details from an earlier backtest are not
            // carried over.
            _Result = new ResultMessage()
            {
                StrategyInfo = strategyInfo,
                Details = new List<StrategyDetailInfo>()
            };

            _IQERunner = new IQERunner(this);
            _IQERunner.StartBacktest(strategyInfo);
            // Batching starts with the run: the engine's records reach MessageEvent a tick later.
            _Timer.Change(1000, Timeout.Infinite);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopBacktest()
        {
            _IQERunner.StopBacktest();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopTrade(bool isAsync)
        {
            _IQETradeRunner.StopTrade(isAsync);

            _TradeHandler.BusinessResponse -= Handler_BusinessResponse;
            _TradeHandler.EntrustResponse -= Handler_EntrustResponse;
            _TradeHandler.EntrustWithdraw -= Handler_EntrustWithdraw;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Unsubscribing a delegate that is not attached does nothing, so calling this after
            // StopTrade is harmless.
            _TradeHandler.BusinessResponse -= Handler_BusinessResponse;
            _TradeHandler.EntrustResponse -= Handler_EntrustResponse;
            _TradeHandler.EntrustWithdraw -= Handler_EntrustWithdraw;

            _Timer.Dispose();
        }
    }
}
