using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Prironor.Business.Core.Services.Detail;
using Prironor.DataModel.Common;
using Xunit;

namespace Prironor.Business.Core.Tests
{
    public class BasicDataPoolTests
    {
        [Fact]
        public void AQueryWaitsForItsPrerequisiteAndTheFinishRunsAfterTheLast()
        {
            var user = new UserBase { AccountID = "a1", ServerKey = "k1" };
            var ran = new ConcurrentQueue<string>();
            var finished = new ManualResetEventSlim();
            var pool = new BasicDataPool();
            pool.addRequest(new ParamInfo { BusiName = "Subscribe", PrePara = "QryCodeInfoField", ReqAction = () => ran.Enqueue("Subscribe") }, user);
            pool.addRequest(new ParamInfo { BusiName = "QryCodeInfoField", ReqAction = () => ran.Enqueue("QryCodeInfoField") }, user);
            pool.FinishCallback = () => finished.Set();
            pool.Start();

            Assert.True(SpinWait.SpinUntil(() => ran.Contains("QryCodeInfoField"), 5000));
            Thread.Sleep(1000);
            Assert.DoesNotContain("Subscribe", ran);

            pool.RmRequest("QryCodeInfoField", user, new ResponseInfo { isFinish = true });
            Assert.True(SpinWait.SpinUntil(() => ran.Contains("Subscribe"), 5000));
            Assert.Equal(new[] { "QryCodeInfoField", "Subscribe" }, ran.ToArray());
            Assert.False(finished.Wait(1000));

            // A failed reply does not finish the step.
            pool.RmRequest("Subscribe", user, new ResponseInfo { ErrorNo = -1, ErrorInfo = "refused", isFinish = true });
            Assert.False(finished.Wait(1000));
            pool.RmRequest("Subscribe", user, new ResponseInfo { isFinish = true });
            Assert.True(finished.Wait(5000));
        }
    }
}
