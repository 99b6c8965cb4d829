using System;
using System.Collections.Generic;
using System.Threading;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.Trade.Common;
using Xunit;

namespace Prironor.Plugin.Trade.Tests
{
    public class QueueTests
    {
        /// <summary>
        /// The queue runs on the exchange clock, which the exchange-time reply sets.
        /// </summary>
        public QueueTests()
        {
            var service = PublicDataService.GetInstance();
            lock (service)
            {
                if (service.ExchangeTimeInfoList.Count == 0)
                {
                    service.SetExchangeDiffTimeDict(new RspFutuExchangeTimeQry { FutuExchType = "F1", ExchangeTime = DateTime.Now, ServerTime = DateTime.Now });
                }
            }
        }

        [Fact]
        public void Calls_run_off_the_caller_in_the_order_queued()
        {
            var queue = new OperationQueue<int>("F1");
            var seen = new List<int>();
            var done = new ManualResetEventSlim();
            foreach (int i in new[] { 1, 2, 3 })
            {
                queue.Call(n => { lock (seen) seen.Add(n); if (n == 3) done.Set(); }, i);
            }
            Assert.True(done.Wait(5000));
            Assert.Equal(new[] { 1, 2, 3 }, seen);
            queue.Stop();
        }

        [Fact]
        public void A_created_timer_waits_until_it_is_given_a_due_time()
        {
            var queue = new OperationQueue<object>("F1");
            var fired = new ManualResetEventSlim();
            IOperationTimer timer = queue.CreateTimer(s => fired.Set(), null);
            Assert.False(fired.Wait(300));
            timer.Change(50, Timeout.Infinite);
            Assert.True(fired.Wait(5000));
            queue.Stop();
        }

        [Fact]
        public void Calls_after_stop_are_dropped()
        {
            var queue = new OperationQueue<object>("F1");
            queue.Stop();
            var fired = new ManualResetEventSlim();
            queue.Call(s => fired.Set());
            Assert.False(fired.Wait(300));
        }
    }
}
