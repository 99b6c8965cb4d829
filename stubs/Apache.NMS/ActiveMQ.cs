// Stands in for Apache.NMS.ActiveMQ (the ActiveMQ client): a connection factory whose broker runs in this
// process. Connections made with the same broker URI share one broker; a message sent to a topic reaches
// every consumer of that topic on a started connection, each on its connection's delivery thread.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace Apache.NMS.ActiveMQ
{
    public class ConnectionFactory : IConnectionFactory
    {
        private static readonly ConcurrentDictionary<string, Broker> brokers = new ConcurrentDictionary<string, Broker>(StringComparer.OrdinalIgnoreCase);

        public ConnectionFactory(string brokerUri)
        {
            BrokerUri = brokerUri;
        }

        public string BrokerUri { get; }

        public IConnection CreateConnection()
        {
            Uri uri;
            if (!Uri.TryCreate(BrokerUri, UriKind.Absolute, out uri))
            {
                throw new NMSException("Invalid broker URI: " + BrokerUri);
            }
            return new Connection(brokers.GetOrAdd(uri.GetLeftPart(UriPartial.Authority), key => new Broker()));
        }
    }

    internal class Broker
    {
        private readonly object sync = new object();
        private readonly List<MessageConsumer> consumers = new List<MessageConsumer>();

        public void Add(MessageConsumer consumer)
        {
            lock (sync) consumers.Add(consumer);
        }

        public void Remove(MessageConsumer consumer)
        {
            lock (sync) consumers.Remove(consumer);
        }

        public void Publish(string topic, IMessage message)
        {
            MessageConsumer[] targets;
            lock (sync) targets = consumers.FindAll(c => c.TopicName == topic).ToArray();
            foreach (MessageConsumer consumer in targets)
            {
                consumer.Connection.Enqueue(consumer, message);
            }
        }
    }

    internal class Connection : IConnection
    {
        private readonly BlockingCollection<KeyValuePair<MessageConsumer, IMessage>> inbox = new BlockingCollection<KeyValuePair<MessageConsumer, IMessage>>();
        private readonly List<KeyValuePair<MessageConsumer, IMessage>> held = new List<KeyValuePair<MessageConsumer, IMessage>>();
        private Thread deliveryThread;
        private bool started;
        private bool closed;

        public Connection(Broker broker)
        {
            Broker = broker;
        }

        internal Broker Broker { get; }

        public string ClientId { get; set; }

        public void Start()
        {
            if (closed) throw new NMSException("The connection is closed.");
            lock (held)
            {
                started = true;
                foreach (var item in held) inbox.Add(item);
                held.Clear();
            }
            if (deliveryThread == null)
            {
                deliveryThread = new Thread(Deliver) { IsBackground = true, Name = "NMS " + ClientId };
                deliveryThread.Start();
            }
        }

        public void Stop()
        {
            lock (held) started = false;
        }

        public void Close()
        {
            if (closed) return;
            closed = true;
            Stop();
            inbox.CompleteAdding();
        }

        public void Dispose()
        {
            Close();
        }

        public ISession CreateSession()
        {
            if (closed) throw new NMSException("The connection is closed.");
            return new Session(this);
        }

        internal void Enqueue(MessageConsumer consumer, IMessage message)
        {
            lock (held)
            {
                if (closed) return;
                if (started) inbox.Add(new KeyValuePair<MessageConsumer, IMessage>(consumer, message));
                else held.Add(new KeyValuePair<MessageConsumer, IMessage>(consumer, message));
            }
        }

        private void Deliver()
        {
            foreach (var item in inbox.GetConsumingEnumerable())
            {
                item.Key.Dispatch(item.Value);
            }
        }
    }

    internal class Session : ISession
    {
        private readonly Connection connection;

        public Session(Connection connection)
        {
            this.connection = connection;
        }

        public ITopic GetTopic(string name)
        {
            return new Topic(name);
        }

        public IMessageConsumer CreateConsumer(IDestination destination)
        {
            var consumer = new MessageConsumer(connection, ((Topic)destination).TopicName);
            connection.Broker.Add(consumer);
            return consumer;
        }

        public IMessageProducer CreateProducer(IDestination destination)
        {
            return new MessageProducer(connection.Broker, ((Topic)destination).TopicName);
        }

        public ITextMessage CreateTextMessage(string text)
        {
            return new TextMessage { Text = text };
        }

        public void Close()
        {
        }

        public void Dispose()
        {
            Close();
        }
    }

    internal class Topic : ITopic
    {
        public Topic(string name)
        {
            TopicName = name;
        }

        public string TopicName { get; }
    }

    internal class TextMessage : ITextMessage
    {
        public string Text { get; set; }
    }

    internal class MessageConsumer : IMessageConsumer
    {
        public MessageConsumer(Connection connection, string topicName)
        {
            Connection = connection;
            TopicName = topicName;
        }

        internal Connection Connection { get; }

        internal string TopicName { get; }

        public event MessageListener Listener;

        internal void Dispatch(IMessage message)
        {
            Listener?.Invoke(message);
        }

        public void Close()
        {
            Connection.Broker.Remove(this);
        }

        public void Dispose()
        {
            Close();
        }
    }

    internal class MessageProducer : IMessageProducer
    {
        private readonly Broker broker;
        private readonly string topicName;

        public MessageProducer(Broker broker, string topicName)
        {
            this.broker = broker;
            this.topicName = topicName;
        }

        public void Send(IMessage message)
        {
            broker.Publish(topicName, message);
        }

        public void Close()
        {
        }

        public void Dispose()
        {
            Close();
        }
    }
}
