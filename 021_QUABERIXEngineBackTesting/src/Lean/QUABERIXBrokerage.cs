using QuantConnect;
using QuantConnect.Interfaces;
using QuantConnect.Orders;
using QuantConnect.Packets;
using QuantConnect.Securities;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace QUABERIX.Engine.BackTesting.Lean
{
    /// <summary>
    /// LEAN brokerage that sends orders out as OrderPacket messages and keeps a copy of each one
    /// until its fill or cancel report arrives through FillEvent.
    /// </summary>
    public class QUABERIXBrokerage : QuantConnect.Brokerages.Brokerage
    {
        private IAlgorithm _algorithm;
        private IMessagingHandler _messageHandler;

        /// <summary>
        /// 字典缓存待成交的订单
        /// </summary>
        private ConcurrentDictionary<int, Order> _orderQueue = new ConcurrentDictionary<int, Order>();

        private ConcurrentDictionary<int, int> entrustToOrder = new ConcurrentDictionary<int, int>();

        /// <summary>
        /// Returns true if we're currently connected to the broker
        /// </summary>
        public override bool IsConnected
        {
            get { return true; }
        }

        public QUABERIXBrokerage(IAlgorithm algorithm) : base("QUABERIXBrokerage")
        {
            _algorithm = algorithm;
        }

        public override bool CancelOrder(Order order)
        {
            return true;
        }

        /// <summary>
        /// Connects the client to the broker's remote servers
        /// </summary>
        public override void Connect()
        {
        }

        /// <summary>
        /// Disconnects the client from the broker's remote servers
        /// </summary>
        public override void Disconnect()
        {
        }

        /// <summary>
        /// Gets all holdings for the account
        /// </summary>
        /// <returns>The current holdings from the account</returns>
        public override List<Holding> GetAccountHoldings()
        {
            return null;
        }

        /// <summary>
        /// Gets the current cash balance for each currency held in the account
        /// </summary>
        /// <returns>The current cash balance for each currency available for trading</returns>
        public override List<Cash> GetCashBalance()
        {
            // Every call reports the same single CNY balance of 100000.
            return new List<Cash> {
                new Cash("CNY", 100000, 0)
            };
        }

        /// <summary>
        /// Gets all open orders on the account
        /// NOTE: The order objects returned do not have QC order IDs
        /// </summary>
        /// <returns></returns>
        public override List<Order> GetOpenOrders()
        {
            return null;
        }

        /// <summary>
        /// Places a new order and assigns a new broker ID to the order
        /// </summary>
        /// <param name="order">The order to be placed</param>
        /// <returns>True if the request for a new order has been placed, false otherwise</returns>
        public override bool PlaceOrder(Order order)
        {
            // Marked Submitted before it is queued and sent.
            ChangeOrderSataus(order, OrderStatus.Submitted);

            // Set before cloning, so the algorithm ID is on both the queued copy and the sent
            // packet.
            order.Tag = _algorithm.AlgorithmId;
            // Queued before sending so that a report arriving right away still finds its order.
            SetPendingOrder(order);  
            var cloneOrder = order.Clone();
            // Only the outgoing copy is shifted by the security's time zone. For example, 01:30
            // with an 8-hour offset goes out as 09:30, while the queued order keeps 01:30.
            cloneOrder.Time = order.Time.Add(_algorithm.Securities[order.Symbol].timeZone);
            var packet = new QuantConnect.Packets.OrderPacket("", cloneOrder);
            // With no messaging handler, the order is queued but not sent, and PlaceOrder still
            // returns true.
            if (_messageHandler != null)
            {
                _messageHandler.Send(packet);
            }
            return true;
        }

        /// <summary>
        /// Updates the order with the same id
        /// </summary>
        /// <param name="order">The new order information</param>
        /// <returns>True if the request was made for the order to be updated, false otherwise</returns>
        public override bool UpdateOrder(Order order)
        {
            return false;
        }

        /// <summary>
        /// 抄起循环消息队列中通知lean成交回报给系统
        /// </summary>
        public bool FillEvent(global::QUABERIX.Common.QuotePB.OrderConvert fill)
        {
            // Reports tagged with another algorithm's ID are rejected.
            if (fill.AlgorithmID != _algorithm.AlgorithmId) return false;
            // The entry is removed once the order is filled, canceled or invalid. Any later report
            // for the same order returns false.
            if (!_orderQueue.TryGetValue(fill.orderID, out var queuedOrder))
            {
                return false;
            }
            var order = queuedOrder.Clone();
            switch (fill.Status)
            {
                case global::QUABERIX.Common.Compute.OrderStatus.Canceled:
                case global::QUABERIX.Common.Compute.OrderStatus.Invalid:
                    // The event is built from the queued copy with a zero fee. Its status is taken
                    // from the report.
                    _orderQueue.TryRemove(fill.orderID, out _);
                    order.Status = fill.Status == global::QUABERIX.Common.Compute.OrderStatus.Canceled ? OrderStatus.Canceled : OrderStatus.Invalid;
                    OnOrderEvent(new OrderEvent(order, DateTime.Now, 0, ""));
                    break;
                case global::QUABERIX.Common.Compute.OrderStatus.Filled:
                case global::QUABERIX.Common.Compute.OrderStatus.PartiallyFilled:
                    // A zero price or quantity is rejected.
                    if (fill.FillPrice == 0 || fill.FillQuantity == 0) return false;
                    order.Price = fill.FillPrice;
                    // Replaced by the reported fill quantity, not added to it.
                    order.Quantity = fill.FillQuantity;
                    // The cast maps between the two OrderStatus enums by numeric value.
                    order.Status = (OrderStatus)fill.Status;
                    // The broker's message replaces the algorithm ID in Tag.
                    order.Tag = fill.message;
                    if (fill.Status == global::QUABERIX.Common.Compute.OrderStatus.Filled) _orderQueue.TryRemove(fill.orderID, out _);
                    OnOrderEvent(new OrderEvent(order, fill.time, fill.fee, ""));
                    break;
                default:
                    return false;
            }

            return true;
        }

        private void SetPendingOrder(Order order)
        {
            // A clone is stored so that later changes to the caller's order do not reach the
            // queued entry.
            var cloneOrder = order.Clone();
            _orderQueue[order.Id] = cloneOrder;
        }

        /// <summary>
        /// Initializes the brokerage with the specified required parameters.
        /// </summary>
        /// <param name="messagingHandler">The handler that order packets are sent to</param>
        public override void Initialize(IMessagingHandler messagingHandler)
        {
            _messageHandler = messagingHandler;
        }

         public void StopAlgorithm()
        {
            _algorithm.Status = AlgorithmStatus.Stopped;
        }
    }
}
