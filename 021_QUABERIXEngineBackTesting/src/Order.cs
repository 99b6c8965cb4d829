using System;

namespace QUABERIX.Engine.BackTesting
{
    /// <summary>
    /// An order a strategy places through the trade handler. Members are virtual so an engine can
    /// map them to its own field names.
    /// </summary>
    public class Order
    {
        public virtual string OrderId { get; set; }

        public virtual string EntrustNo { get; set; }

        public virtual string Symbol { get; set; }

        public virtual Asset Asset { get; set; }

        public virtual DateTime Time { get; set; }

        public virtual DateTime TradingDatetime { get; set; }

        public virtual DateTime CalendarDatetime { get; set; }

        /// <summary>
        /// "BUY" or "SELL" (OrderDirection).
        /// </summary>
        public virtual string Direction { get; set; }

        public virtual string EntrustDirection { get; set; }

        public virtual string FuturesDirection { get; set; }

        public virtual decimal Price { get; set; }

        public virtual decimal Quantity { get; set; }

        public virtual double Amount { get; set; }

        public virtual double FilledAmount { get; set; }

        public virtual double FrozenPrice { get; set; }

        public virtual double AvgPrice { get; set; }

        public virtual double TransactionCost { get; set; }

        public virtual string Status { get; set; }

        public virtual string Type { get; set; }

        public virtual string HedgeType { get; set; }

        public virtual string OrderProperty { get; set; }

        public virtual string Message { get; set; }
    }

    /// <summary>
    /// The security an order is for.
    /// </summary>
    public class Asset
    {
        public virtual string Symbol { get; set; }

        public virtual string Name { get; set; }

        public virtual string Exchange { get; set; }

        public virtual string Type { get; set; }
    }
}
