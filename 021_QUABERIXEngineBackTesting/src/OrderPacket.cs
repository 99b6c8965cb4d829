/*
 * Lean packet of type Order that pairs an algorithm id with a Lean order; Extension converts it to
 * an OrderMessage.
 */
using System.Linq;
using QuantConnect.Packets;
using QuantConnect.Orders;

namespace QUABERIX.Engine.BackTesting
{
    public class OrderPacket : Packet
    {
        public string AlgorithmId { get; private set; }

        public Order Order { get; private set; }

        public OrderPacket(string id, Order order) : base(PacketType.Order)
        {
            AlgorithmId = id;
            Order = order;
        }
    }
}
