/*
 * Buffers every Lean packet in a locked list for later polling and raises OrderEvent at once for
 * order packets. GetMessages hands back the buffered batch and empties the buffer, returning null
 * when nothing is waiting.
 */
using QuantConnect.Interfaces;
using QuantConnect.Logging;
using QuantConnect.Notifications;
using QuantConnect.Packets;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QUABERIX.Engine.BackTesting.Lean
{
    public class QuaberixMessagingHandler : IMessagingHandler
    {
        private object _syncObject = new object();
        private AlgorithmNodePacket _job;
        public List<Packet> Messages;

        public event EventHandler<OrderPacket> OrderEvent;

        public bool HasSubscribers { get; set; }

        public QuaberixMessagingHandler()
        {
            Messages = new List<Packet>();
        }

        public void Initialize()
        {

        }

        public void Send(Packet packet)
        {
            lock (_syncObject)
                Messages.Add(packet);
            
            if(packet.Type == PacketType.Order)
            {
                // Raised on the sender's thread after buffering, so an order packet appears both
                // in this event and in the next polled batch.
                OrderEvent(this, (OrderPacket)packet);
            }
        }

        public List<Packet> GetMessages()
        {
            lock (_syncObject)
            {
                if (Messages.Count > 0)
                {
                    // The copy is taken and the list cleared under one lock, so a packet sent at
                    // the same time lands in either this batch or the next.
                    var _result = new List<Packet>(Messages);
                    Messages.Clear();
                    return _result;
                }

                return null;
            }
        }

        public void SendNotification(Notification notification)
        {
        }

        public void SetAuthentication(AlgorithmNodePacket job)
        {
            _job = job;
        }
    }
}
