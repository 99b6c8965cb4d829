/*
 * Subscribes to message-broker topics through Apache NMS (ActiveMQ) and passes each text message
 * to every callback registered for its topic. The constructor only builds the connection factory,
 * and Start must run before Subscribe, because Subscribe uses the session that Start creates. The
 * first subscription to a topic creates its single consumer, and later ones only add handlers.
 * Dispose closes the consumers, then the session, then the connection.
 */
using Apache.NMS;
using Apache.NMS.ActiveMQ;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace QUABERIX.Adapter.Communication
{
    public delegate void TopicMessageHandler(string message);
    public class NMS : IDisposable
    {
        public string BrokerUri { get; set; }
        private IConnectionFactory factory;
        private IConnection connection;
        private ISession session;
        private bool disposedValue = false;
        private string ClientId;
        private string consumerNamePostfix;
        /// <summary>
        /// Its keys mark the topics that already have a consumer; the queues are not read in this
        /// class.
        /// </summary>
        private Dictionary<string, ConcurrentQueue<string>> Topic_Queue;
        private Dictionary<string, ConcurrentBag<TopicMessageHandler>> Topic_Handler;
        private List<IMessageConsumer> consumers;

        public NMS(string brokerUri, string clientId, string consumerNamePostfix)
        {
            disposedValue = false;
            Topic_Queue = new Dictionary<string, ConcurrentQueue<string>>();
            Topic_Handler = new Dictionary<string, ConcurrentBag<TopicMessageHandler>>();
            consumers = new List<IMessageConsumer>();
            BrokerUri = brokerUri;
            factory = new ConnectionFactory(brokerUri ?? "");
            ClientId = clientId;
            this.consumerNamePostfix = consumerNamePostfix;
        }

        /// <summary>
        /// Calling Start again replaces the connection and session without closing the earlier
        /// ones.
        /// </summary>
        public void Start()
        {
            connection = factory.CreateConnection();
            connection.ClientId = this.ClientId;
            connection.Start();
            session = connection.CreateSession();
        }

        public void Subscribe(string topic, TopicMessageHandler handler)
        {
            // A repeat subscription to a topic only adds the handler, so one consumer feeds every
            // handler on that topic.
            if (Topic_Queue.ContainsKey(topic))
            {
                Topic_Handler[topic].Add(handler);
                return;
            }
            Topic_Queue.Add(topic, new ConcurrentQueue<string>());
            Topic_Handler.Add(topic, new ConcurrentBag<TopicMessageHandler>());
            Topic_Handler[topic].Add(handler);
            ITopic rx_queue = session.GetTopic(topic);
            IMessageConsumer consumer = session.CreateConsumer(rx_queue);
            consumers.Add(consumer);
            // The closure looks up the topic's bag on each message, so handlers added after the
            // consumer was created still receive messages.
            consumer.Listener += m =>
            {
                string message = null;
                try
                {
                    // A message that is not an ITextMessage fails the cast and is dropped before
                    // it reaches any handler.
                    ITextMessage tm = (ITextMessage)m;
                    message = tm.Text;
                }
                catch (Exception)
                {
                    return;
                }
                // Enumerating a ConcurrentBag works on a snapshot, so a handler added during
                // delivery is skipped until the next message.
                foreach (TopicMessageHandler h in Topic_Handler[topic])
                {
                    h?.Invoke(message);
                }
            };
        }

#region IDisposable Support
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    foreach (var consumer in consumers)
                    {
                        consumer.Close();
                    }
                    session?.Dispose();
                    session = null;
                    this.connection?.Stop();
                    this.connection?.Close();
                    this.connection?.Dispose();
                    this.connection = null;
                }
                // The flag is set on both paths, so a second Dispose call does nothing.
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
#endregion
    }
}
