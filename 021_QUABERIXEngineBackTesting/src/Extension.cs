/*
 * Maps Lean engine objects into the application's own message and order models. The packet Convert
 * switches on the packet type and dispatches to the specific conversions. A final result packet
 * flows through the result Convert, which in turn calls the order Convert for each finished order,
 * and order packets use the same order Convert. Every produced message is stamped with the local
 * time of conversion rather than a time taken from the packet.
 */
using System;
using System.Linq;
using System.Text;
using QuantConnect.Orders;
using QUABERIX.Core.Models;
using QuantConnect.Lean.Engine.Results;

namespace QUABERIX.Engine.BackTesting
{
    public static class Extension
    {
        public static ResultMessage Convert(this QUABERIXResultPacket packet)
        {
            ResultMessage result = new ResultMessage(DateTime.Now);
            result.ActualProfit = packet.ActualProfit;
            result.AlgorithmProfit = packet.AlgorithmProfit;
            result.BenchmarkProfit = packet.BenchmarkProfit;
            // The daily buy and sell series are cast element by element to decimal.
            result.DailyOrderBuy = packet.DailyOrderBuy.Select(e => (decimal)e).ToArray();
            result.DailyOrderSell = packet.DailyOrderSell.Select(e => (decimal)e).ToArray();
            result.DailyProfitLoss = packet.DailyProfitLoss;
            result.TradeTime = packet.TradeTime;
            result.TotalPerformance = packet.TotalPerformance;
            // Flattens the two-level holdings map into one row per snapshot time and stock. Two
            // timestamps holding three stocks each give six rows, and each row's key time is split
            // into a yyyy-MM-dd date and an HH:mm:ss time.
            result.Holding = packet.Holdings.SelectMany(kv0 => kv0.Value.Holdings.Select(kv1 =>
            {
                ResultHolding val = new ResultHolding();
                val.Date = kv0.Key.ToString("yyyy-MM-dd");
                val.Time = kv0.Key.ToString("HH:mm:ss");
                val.StockCode = kv1.Key;
                val.LastPrice = kv1.Value.LastPrice;
                val.Holding = kv1.Value.Quantity;
                val.OpenAvgPrice = kv1.Value.OpenAveragePrive;
                val.MarketValue = kv1.Value.Value;
                val.AccumulatedEarning = kv1.Value.TotalProfitLoss;
                val.Fee = kv1.Value.TotalFee;
                return val;
            })).ToList();
            result.Order = packet.FinishedOrder.Select(e => e.Convert()).ToList();
            return result;
        }

        public static OrderMessage Convert(this OrderPacket packet)
        {
            // The wrapping packet's AlgorithmId is not carried into the message.
            Order order = packet.Order.Convert();
            return new OrderMessage(order);
        }

        public static Order Convert(this QuantConnect.Orders.Order order)
        {
            Order result = new Order();
            result.OrderId = order.Id.ToString();
            result.Symbol = order.Symbol.ToString();
            result.Price = order.Price;
            result.Time = order.Time;
            // Any direction other than Buy, including Hold, is reported as SELL.
            result.Direction = order.Direction == OrderDirection.Buy ? "BUY" : "SELL";
            result.Quantity = order.Quantity;
            return result;
        }

        public static IMessage Convert(this QuantConnect.Packets.Packet packet)
        {
            // Each case casts with as, relying on Type matching the concrete packet class.
            switch (packet.Type)
            {
                case QuantConnect.Packets.PacketType.Debug:
                    var debugPacket = packet as QuantConnect.Packets.DebugPacket;
                    return new DebugMessage(DateTime.Now, debugPacket.Message);
                case QuantConnect.Packets.PacketType.SystemDebug:
                    var systemDebugPacket = packet as QuantConnect.Packets.SystemDebugPacket;
                    return new DebugMessage(DateTime.Now, systemDebugPacket.Message);
                case QuantConnect.Packets.PacketType.Log:
                    var logPacket = packet as QuantConnect.Packets.LogPacket;
                    return new LogMessage(DateTime.Now, logPacket.Message);
                case QuantConnect.Packets.PacketType.RuntimeError:
                    var runtimeErrorPacket = packet as QuantConnect.Packets.RuntimeErrorPacket;
                    // A non-empty stack trace is prefixed with a newline and a space; otherwise
                    // the detail text is empty.
                    string rt = !string.IsNullOrEmpty(runtimeErrorPacket.StackTrace) ? $"{System.Environment.NewLine} {runtimeErrorPacket.StackTrace}" : string.Empty;
                    return new ErrorMessage(DateTime.Now, runtimeErrorPacket.Message, rt);
                case QuantConnect.Packets.PacketType.HandledError:
                    var handledErrorPacket = packet as QuantConnect.Packets.HandledErrorPacket;
                    string ht = !string.IsNullOrEmpty(handledErrorPacket.StackTrace) ? $"{System.Environment.NewLine} {handledErrorPacket.StackTrace}" : string.Empty;
                    return new ErrorMessage(DateTime.Now, handledErrorPacket.Message, ht);
                case QuantConnect.Packets.PacketType.BacktestResult:
                    var backtestPacket = packet as QuantConnect.Packets.BacktestResultPacket;
                    // Only the progress value of a Lean backtest result is kept.
                    return new ProgressMessage(DateTime.Now, backtestPacket.Progress);
                case QuantConnect.Packets.PacketType.QUABERIXResultPacket:
                    var resultPacket = packet as QuantConnect.Lean.Engine.Results.QUABERIXResultPacket;
                    return resultPacket.Convert();
                default:
                    // Unhandled packet types become an UnknownMessage with empty text rather than
                    // an exception.
                    return new UnknownMessage(DateTime.Now, String.Empty);

            }
        }

    }
}
