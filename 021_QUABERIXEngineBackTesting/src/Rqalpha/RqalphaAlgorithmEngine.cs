/*
 * Runs an rqalpha strategy on a background task and relays its messages and results through the
 * base engine's events. Start builds a fresh RqalphaContext for each run, moves the message
 * subscription from the previous context to the new one, and runs the algorithm. An exception is
 * logged and sent as an ErrorMessage. After that, a 100% progress message and an end log with the
 * elapsed seconds are sent, and then IsRunning is cleared. Fill reports reach the context's
 * TradeWrapper, and Stop asks the context to stop.
 */
using QUABERIX.Common.Compute;
using QUABERIX.Common.QuotePB;
using QUABERIX.Engine.BackTesting.Rqalpha;
using QuantConnect.Lean.Engine;
using QuantConnect.Logging;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace QUABERIX.Engine.BackTesting.Rqalpha
{
    public class RqalphaAlgorithmEngine : BaseAlgorithmEngine
    {
        AlgorithmWrapper _algorithm = null;
        DateTime _startTime;
        public RqalphaContext Context { get; set; } = null;

        public event EventHandler DebugEnabled;

        public void onDebugEnabled()
        {
            DebugEnabled?.Invoke(this, EventArgs.Empty);
        }

        public RqalphaAlgorithmEngine(AlgorithmWrapper algorithm)
        {
            _algorithm = algorithm;
        }

        public override void FillEvent(OrderConvert fill)
        {
            // Only fully filled reports are forwarded; partial fills, cancels and other statuses
            // are dropped here.
            if (fill.Status == OrderStatus.Filled)
            {
                Context.TradeWrapper.UpdateOrder(fill);
            }
        }

        public override void Start()
        {
            // A second Start during a run does nothing; IsRunning is cleared only when the
            // background task finishes.
            if (IsRunning) return;
            _startTime = DateTime.Now;
            OnMessageEvent(new List<IMessage>() {
                new LogMessage(DateTime.Now, $"开始执行策略, 开始时间 : {_startTime.ToString("yyyy-MM-dd HH:mm:ss")}")});
            IsRunning = true;
            if (Context != null)
            {
                // Unsubscribing from the old context keeps a restart from relaying its messages
                // twice.
                Context.MessageWrapper.MessageEvent -= MessageWrapper_MessageEvent;
            }
            Context = new RqalphaContext(QuoteAdapter);
            // Each run gets a new GUID as its engine ID.
            Context.EngineID = Guid.NewGuid().ToString();
            Context.MessageWrapper.MessageEvent += MessageWrapper_MessageEvent;
            Context.DebugEnabled += Context_DebugEnabled;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    Context.Run(_algorithm);
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                    Context.MessageWrapper.SendMessage(new ErrorMessage(DateTime.Now, $"策略执行异常 : {ex.Message}", ex.StackTrace));
                }
                var endTime = DateTime.Now;
                Context.MessageWrapper.SendMessage(new ProgressMessage(DateTime.Now, 100));
                Context.MessageWrapper.SendMessage(new LogMessage(DateTime.Now, $"策略执行结束, 结束时间 : {endTime.ToString("yyyy-MM-dd HH:mm:ss")}, 耗时 : {(endTime - _startTime).TotalSeconds}秒"));
                IsRunning = false;
            });
        }

        private void Context_DebugEnabled(object sender, EventArgs e)
        {
            onDebugEnabled();
        }

        private void MessageWrapper_MessageEvent(object sender, List<IMessage> e)
        {
            // Only the first ResultMessage in a batch becomes Result, stamped with the algorithm's
            // Period. The whole batch is still forwarded afterwards.
            var m = e.OfType<ResultMessage>().FirstOrDefault();
            if (m != null)
            {
                Result = m;
                Result.Period = _algorithm.Period;
                OnResultEvent(Result);
            }
            OnMessageEvent(e);
        }

        /// <summary>
        /// 策略停止
        /// </summary>
        public override void Stop()
        {
            // Stopping is left to subscribers of the context's stop event, and IsRunning is not
            // changed here.
            Context.StopRun(false);
        }
    }
}
