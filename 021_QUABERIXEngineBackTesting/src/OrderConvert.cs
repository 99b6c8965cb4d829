/*
 * Fill report for one order, passed to FillEvent and TradeWrapper.UpdateOrder; Status stays
 * Invalid until set.
 */
using System;

namespace QUABERIX.Engine.BackTesting
{
    public class OrderConvert
    {
        public string AlgorithmID;

        public int orderID;

        public string message = "";

        public decimal fee;

        public decimal FillQuantity;

        public DateTime time;

        public decimal FillPrice;

        public OrderStatus Status = OrderStatus.Invalid;

    }
}
