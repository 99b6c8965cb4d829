using System.Collections.Concurrent;
using Apache.NMS;
using Apache.NMS.ActiveMQ;
using QUABERIX.Adapter.Communication;
using Xunit;

namespace QUABERIX.Adapter.Communication.Tests
{
    public class NMSTests
    {
        private const string Broker = "tcp://127.0.0.1:61616";

        [Fact]
        public void EveryHandlerOfATopicGetsEachPublishedMessageOnce()
        {
            var first = new BlockingCollection<string>();
            var second = new BlockingCollection<string>();
            using (var client = new NMS(Broker, "board", "1"))
            {
                client.Start();
                client.Subscribe("quaberix.notice", first.Add);
                client.Subscribe("quaberix.notice", second.Add);

                IConnection connection = new ConnectionFactory(Broker).CreateConnection();
                connection.Start();
                ISession session = connection.CreateSession();
                session.CreateProducer(session.GetTopic("quaberix.other")).Send(session.CreateTextMessage("other"));
                session.CreateProducer(session.GetTopic("quaberix.notice")).Send(session.CreateTextMessage("market open"));

                Assert.True(first.TryTake(out string message, 5000));
                Assert.Equal("market open", message);
                Assert.True(second.TryTake(out message, 5000));
                Assert.Equal("market open", message);
                Assert.False(first.TryTake(out message, 200));
                connection.Close();
            }
        }
    }
}
