using System;
using System.Collections.Generic;
using System.Threading;
using Prironor.Plugin.HQ.ViewModel;
using Xunit;

namespace Prironor.Plugin.HQ.Tests
{
    public class HQSingleThreadQueueTests
    {
        [Fact]
        public void TasksRunOneAfterAnotherOnTheQueueThreadInTheOrderAdded()
        {
            var queue = new HQSingleThreadQueue();
            var ran = new List<int>();
            var threads = new HashSet<string>();
            for (int i = 0; i < 20; i++)
            {
                // Earlier tasks take longer, so a second worker would let later ones overtake them.
                queue.AddActionParam(new DoActionParam { obj = i, fun = o => { Thread.Sleep(20 - (int)o); ran.Add((int)o); threads.Add(Thread.CurrentThread.Name); } });
            }

            queue.StopSchedueller();

            Assert.Equal(20, ran.Count);
            for (int i = 0; i < 20; i++)
            {
                Assert.Equal(i, ran[i]);
            }
            Assert.Equal(new[] { "HQQueue" }, threads);
        }

        [Fact]
        public void AFailingTaskDoesNotStopTheOnesAfterIt()
        {
            var queue = new HQSingleThreadQueue();
            var ran = new List<object>();
            queue.AddActionParam(new DoActionParam { obj = "a", fun = o => ran.Add(o) });
            queue.AddActionParam(new DoActionParam { obj = "b", fun = o => throw new InvalidOperationException() });
            queue.AddActionParam(new DoActionParam { obj = "c" });
            queue.AddActionParam(new DoActionParam { obj = "d", fun = o => ran.Add(o) });

            queue.StopSchedueller();

            Assert.Equal(new object[] { "a", "d" }, ran);
            Assert.Throws<InvalidOperationException>(() => queue.AddActionParam(new DoActionParam()));
        }
    }
}
