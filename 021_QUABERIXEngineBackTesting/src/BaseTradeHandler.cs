using System;
using System.Collections.Generic;
using QUABERIX.Engine.BackTesting.Common;

namespace QUABERIX.Engine.BackTesting
{
    /// <summary>
    /// The trade side a live strategy sends its orders to. It answers entrusts, trades and
    /// withdrawals through its events.
    /// </summary>
    public abstract class BaseTradeHandler
    {
        public event EventHandler<OrderEventArgs> EntrustResponse;

        public event EventHandler<TradeEventArgs> BusinessResponse;

        public event EventHandler<OrderEventArgs> EntrustWithdraw;

        public abstract void SubmitOrder(Order order);

        public abstract void CancelOrder(Order order);

        public abstract List<Order> GetOpenOrders();

        public abstract Portfolio GetPortfolio();

        protected virtual void OnEntrustResponse(Order order)
        {
            EntrustResponse?.Invoke(this, new OrderEventArgs(order));
        }

        protected virtual void OnBusinessResponse(Trade trade)
        {
            BusinessResponse?.Invoke(this, new TradeEventArgs(trade));
        }

        protected virtual void OnEntrustWithdraw(Order order)
        {
            EntrustWithdraw?.Invoke(this, new OrderEventArgs(order));
        }
    }

    public class OrderEventArgs : EventArgs
    {
        public OrderEventArgs(Order order)
        {
            Order = order;
        }

        public Order Order { get; }
    }

    public class TradeEventArgs : EventArgs
    {
        public TradeEventArgs(Trade trade)
        {
            Trade = trade;
        }

        public Trade Trade { get; }
    }

    /// <summary>
    /// A fill of an order, as the trade side reports it.
    /// </summary>
    public class Trade
    {
        public string OrderId { get; set; }

        public string TradeId { get; set; }

        public double Price { get; set; }

        public double Amount { get; set; }

        public double Commission { get; set; }

        public double Tax { get; set; }

        public double CloseTodayAmount { get; set; }

        public double FrozenPrice { get; set; }
    }
}
