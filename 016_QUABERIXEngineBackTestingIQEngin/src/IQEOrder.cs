/*
 * Exposes an order's fields to Python under snake_case names. Each Order property is overridden
 * with a getter and setter that only forward to the base class, so the values are kept in Order
 * and any checks there still run. The attributes are all this class adds: PyProperty supplies each
 * Python-facing name, and one property also carries a type hint.
 */
using QUABERIX.Core.Python;
using System;

namespace QUABERIX.Engine.BackTesting.IQEngine
{
    public class IQEOrder:Order
    {
        [PyProperty("order_id")]
        public override String OrderId { get => base.OrderId; set => base.OrderId = value; }
        [PyProperty("entrust_no")]
        public override string EntrustNo { get => base.EntrustNo; set => base.EntrustNo = value; }
        [PyProperty("trading_datetime")]
        public override DateTime TradingDatetime { get => base.TradingDatetime; set => base.TradingDatetime = value; }
        [PyProperty("amount")]
        public override double Amount { get => base.Amount; set => base.Amount = value; }
        /// <summary>
        /// The property is declared with the base Asset type, but PyType names IQEAsset for it,
        /// which ties the order's asset to the snake_case names that IQEAsset declares.
        /// </summary>
        [PyType(typeof(IQEAsset))]
        [PyProperty("asset")]
        public override Asset Asset { get => base.Asset; set => base.Asset = value; }
        [PyProperty("entrust_direction")]
        public override String EntrustDirection { get => base.EntrustDirection; set => base.EntrustDirection = value; }
        [PyProperty("futures_direction")]
        public override  string FuturesDirection { get => base.FuturesDirection; set => base.FuturesDirection = value; }
        [PyProperty("message")]
        public override string Message { get => base.Message; set => base.Message = value; }
        /// <summary>
        /// FilledAmount is a double like Amount, so fractional quantities pass through unchanged in
        /// both directions.
        /// </summary>
        [PyProperty("filled_amount")]
        public override double FilledAmount { get => base.FilledAmount; set => base.FilledAmount = value; }
        [PyProperty("status")]
        public override String Status { get => base.Status; set => base.Status = value; }
        [PyProperty("frozen_price")]
        public override double FrozenPrice { get => base.FrozenPrice; set => base.FrozenPrice = value; }
        [PyProperty("type")]
        public override String Type { get => base.Type; set => base.Type = value; }
        [PyProperty("avg_price")]
        public override double AvgPrice { get => base.AvgPrice; set => base.AvgPrice = value; }
        [PyProperty("transaction_cost")]
        public override double TransactionCost { get => base.TransactionCost; set => base.TransactionCost = value; }
        [PyProperty("hedge_type")]
        public override string HedgeType { get => base.HedgeType; set => base.HedgeType = value; }
        [PyProperty("order_property")]
        public override string OrderProperty { get => base.OrderProperty; set => base.OrderProperty = value; }
    }
}
