/*
 * Common base for engines that run a strategy. Subclasses implement Start, Stop and FillEvent.
 * They report back through four events, raised via the protected On methods, for running state,
 * message batches, results and orders.
 */
using System;
using System.Collections.Generic;
using QUABERIX.Core;
using QUABERIX.Adapter.Quote;

namespace QUABERIX.Engine.BackTesting
{
    public abstract class BaseAlgorithmEngine
    {

        public event EventHandler<bool> IsRunningChanged;

        public event EventHandler<List<IMessage>> MessageEvent;

        public event EventHandler<ResultMessage> ResultEvent;

        public event EventHandler<OrderMessage> OrderEvent;

        private bool _isRunning;

        public bool IsRunning
        {
            get
            {
                return _isRunning;
            }
            set
            {
                // The event fires only on a real change, so setting true twice raises
                // IsRunningChanged once.
                if (value != _isRunning)
                {
                    _isRunning = value;
                    this.OnIsRunningChanged(_isRunning);
                }
            }
        }

        public ResultMessage Result { get; set; }

        public abstract void FillEvent(OrderConvert fill);

        private IQuoteAdapter _quoteAdapter;

        public IQuoteAdapter QuoteAdapter
        {
            get
            {
                // With no adapter assigned, or after assigning null, the shared adapter from
                // QuaberixContext is returned instead.
                if (this._quoteAdapter == null)
                {
                    return QuaberixContext.QuoteAdapter;
                }
                return this._quoteAdapter;
            }
            set { this._quoteAdapter = value; }
        }

        public abstract void Start();

        public abstract void Stop();

        protected virtual void OnIsRunningChanged(bool isRunning)
        {
            // Passes the property value, which equals isRunning because the setter assigns the
            // field before calling this.
            IsRunningChanged?.Invoke(this, this.IsRunning);
        }

        protected virtual void OnMessageEvent(List<IMessage> messages)
        {
            MessageEvent?.Invoke(this, messages);
        }

        protected virtual void OnResultEvent(ResultMessage result)
        {
            ResultEvent?.Invoke(this, result);
        }

        protected virtual void OnOrderEvent(OrderMessage order)
        {
            OrderEvent?.Invoke(this, order);
        }
    }
}
