/*
 * Fulfils BaseTradeHandler without acting on orders: submitting and cancelling do nothing,
 * GetOpenOrders returns null rather than an empty list, and GetPortfolio returns a new Portfolio
 * each call.
 */
using System.Collections.Generic;
using QUABERIX.Engine.BackTesting;
using QUABERIX.Engine.BackTesting.Common;
using QUABERIX.Component.Quote;


namespace QUABERIX.Component.BackTesting
{
    public class QuaberixTradeHandler : BaseTradeHandler
    {
        public override void CancelOrder(Order order)
        {
        }

        public override List<Order> GetOpenOrders()
        {
            return null;
        }

        public override Portfolio GetPortfolio()
        {
            return new Portfolio();
        }

        public override void SubmitOrder(Order order)
        {
        }
    }

}
