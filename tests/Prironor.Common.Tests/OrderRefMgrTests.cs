using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Xunit;

namespace Prironor.Common.Tests
{
    public class OrderRefMgrTests
    {
        /// <summary>
        /// Started again on the trade day: the UFX login reports no MaxOrderRef, and its order query
        /// reports the order an earlier run sent with reference 1 (TradeOrderMgr matches each
        /// reported order); the next order of the account takes a reference of its own.
        /// </summary>
        [Fact]
        public void AfterARestartTheNextReferenceGoesOnAfterThoseTheCounterReports()
        {
            var user = new UserBase { AccountID = "restart1", SessionID = 2 };
            OrderRefMgr.GetInstance().Init(user);
            OrderRefMgr.GetInstance().MatchStpOrderRef("restart1", 1, "1");

            string orderRef = null;
            Assert.Equal(0, OrderRefMgr.GetInstance().GetOrderRef(user, ref orderRef));
            Assert.Equal("2", orderRef);
        }
    }
}
