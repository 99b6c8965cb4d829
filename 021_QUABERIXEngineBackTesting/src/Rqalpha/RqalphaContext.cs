/*
 * Holds the per-run pieces an rqalpha strategy works with: a quote wrapper built from the supplied
 * adapter, a message channel and a trade wrapper. Run gives the algorithm's trade handler to the
 * trade wrapper only for "paper" runs, then passes the algorithm and this context to a new
 * RqalphaRunner. StopRun and OnDebugEnabled only raise events for their subscribers.
 */
using QUABERIX.Engine.BackTesting.Rqalpha;
using System;
using System.Collections.Concurrent;

namespace QUABERIX.Engine.BackTesting.Rqalpha
{
    public class RqalphaContext
    {
        /// <summary>
        /// 策略停止事件
        /// </summary>
        public event EventHandler<bool> StopRuning;

        public string EngineID;

        public event EventHandler DebugEnabled;

        /// <summary>
        /// 是否非本地运行
        /// </summary>
        public bool IsNotLocal { get { return true;  } }

        public RqalphaContext(QUABERIX.Adapter.Quote.IQuoteAdapter quoteAdapter)
        {
            QuoteAdapter = new QuoteWrapper(quoteAdapter);
            MessageWrapper = new MessageWrapper();
            TradeWrapper = new global::QUABERIX.Engine.BackTesting.TradeWrapper();
        }
        public global::QUABERIX.Engine.BackTesting.QuoteWrapper QuoteAdapter { get; set; }

        public global::QUABERIX.Engine.BackTesting.TradeWrapper TradeWrapper { get; set; }

        public QUABERIX.Engine.BackTesting.MessageWrapper MessageWrapper { get; set; }

        public void Run(AlgorithmWrapper algorithm)
        {
            // For any other run type, Run sets no trade handler.
            if (algorithm.RunType == "paper")
            {
                TradeWrapper.SetTradeHandler(algorithm.TradeHandler);
            }
            var runner = new RqalphaRunner();
            runner.Run(algorithm, this);
        }

        /// <summary>
        /// 停止策略运行
        /// </summary>
        public void StopRun(bool isRunning)
        {
            // Subscribers receive false whatever value is passed as isRunning.
            StopRuning?.Invoke(this, false);
        }

        /// <summary>
        /// 策略开启debug模式
        /// </summary>
        public void OnDebugEnabled()
        {
            DebugEnabled?.Invoke(this, EventArgs.Empty);
        }
    }
}
