// Stands in for Apache.NMS (the .NET messaging client API): the interfaces the callers use.
using System;

namespace Apache.NMS
{
    public interface IMessage
    {
    }

    public interface ITextMessage : IMessage
    {
        string Text { get; set; }
    }

    public interface IDestination
    {
    }

    public interface ITopic : IDestination
    {
        string TopicName { get; }
    }

    public delegate void MessageListener(IMessage message);

    public interface IMessageConsumer : IDisposable
    {
        event MessageListener Listener;

        void Close();
    }

    public interface IMessageProducer : IDisposable
    {
        void Send(IMessage message);

        void Close();
    }

    public interface ISession : IDisposable
    {
        ITopic GetTopic(string name);

        IMessageConsumer CreateConsumer(IDestination destination);

        IMessageProducer CreateProducer(IDestination destination);

        ITextMessage CreateTextMessage(string text);

        void Close();
    }

    public interface IConnection : IDisposable
    {
        string ClientId { get; set; }

        void Start();

        void Stop();

        void Close();

        ISession CreateSession();
    }

    public interface IConnectionFactory
    {
        IConnection CreateConnection();
    }

    public class NMSException : Exception
    {
        public NMSException(string message) : base(message)
        {
        }
    }
}
